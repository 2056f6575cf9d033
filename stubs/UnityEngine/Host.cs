// Stand-in for the Unity engine: the driving surface, for the example and the tests only. The host
// does the engine's part: it builds the scenes' objects, steps frames and sets the input, the screen
// and what the microphone hears.
using System;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Destroys every object and puts the engine's state back as at start-up.</summary>
        public static void Reset()
        {
            Engine.Reset();
            SceneManager.Reset();
            UnityEngine.Microphone.Reset();
            Input.queued.Clear();
            Input.EndFrame();
            Input.axes.Clear();
            Input.mousePosition = Vector3.zero;
            Screen.screenWidth = 1280;
            Screen.screenHeight = 720;
            Application.quitting = false;
            AudioListener.pause = false;
            Random.generator = new System.Random(0);
        }

        /// <summary>
        /// Builds objects as a scene holds them: Awake and OnEnable run once the build is done, so
        /// the fields set in it are there when they run.
        /// </summary>
        public static void Build(Action build)
        {
            Engine.Suspend(build);
            Engine.FlushDestroy();
        }

        public static void Step(float deltaTime = 1f / 60f) { Engine.Step(deltaTime); }

        /// <summary>Steps frames until the given stand-in time has passed.</summary>
        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            for (int frames = (int)Math.Ceiling(seconds / deltaTime - 1e-4); frames > 0; frames--) Engine.Step(deltaTime);
        }

        public static bool quitRequested { get { return Application.quitting; } }

        public static void SetScreen(int width, int height)
        {
            Screen.screenWidth = width;
            Screen.screenHeight = height;
        }

        /// <summary>GetKeyDown is true in the next frame.</summary>
        public static void PressKey(KeyCode key) { Input.queued.Add(() => Input.keysDown.Add(key)); }

        /// <summary>GetKeyUp is true in the next frame.</summary>
        public static void ReleaseKey(KeyCode key) { Input.queued.Add(() => Input.keysUp.Add(key)); }

        /// <summary>GetMouseButtonDown, or Up when released, is true in the next frame.</summary>
        public static void MouseButton(int button, bool down)
        {
            Input.queued.Add(() => (down ? Input.buttonsDown : Input.buttonsUp).Add(button));
        }

        public static void MousePosition(Vector3 position) { Input.mousePosition = position; }

        public static void Axis(string name, float value) { Input.axes[name] = value; }

        /// <summary>Whether there is a microphone, and the clip it hears (null for silence).</summary>
        public static void Microphone(bool present, AudioClip hears = null)
        {
            UnityEngine.Microphone.device = present;
            UnityEngine.Microphone.heard = hears;
        }
    }
}
