// Stand-in for the Unity engine: scene management (UnityEngine.SceneManagement). Scenes are the
// host's: a load finishes on the next frame, destroys what DontDestroyOnLoad did not keep, takes the
// new name and raises sceneLoaded, in which the host builds the scene's objects.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;
        static string next;
        static LoadSceneMode nextMode;
        static AsyncOperation loading;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            next = sceneName;
            nextMode = mode;
            loading = new AsyncOperation();
            return loading;
        }

        internal static void Process()
        {
            if (next == null) return;
            var scene = new Scene { name = next };
            LoadSceneMode mode = nextMode;
            AsyncOperation op = loading;
            next = null;
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in Engine.roots.ToArray())
                {
                    if (!go.kept) Engine.DestroyNow(go);
                }
                active = scene;
            }
            Engine.Suspend(() => sceneLoaded?.Invoke(scene, mode));
            op.isDone = true;
        }

        internal static void Reset()
        {
            active = new Scene { name = "" };
            next = null;
            sceneLoaded = null;
        }
    }
}
