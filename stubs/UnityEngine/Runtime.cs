// Stand-in for the Unity engine (UnityEngine): time, input, screen, camera, application, logging,
// yield instructions and attributes. Their state is set by the host through Host.cs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return (float)Engine.time; } }
        public static float deltaTime { get { return Engine.deltaTime; } }
    }

    public enum KeyCode { Escape, LeftArrow, RightArrow, UpArrow, DownArrow }

    public enum TouchPhase { Began, Moved, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public class Gyroscope
    {
        public bool enabled { get; set; }
        public Quaternion attitude { get; internal set; } = Quaternion.identity;
    }

    public class Compass
    {
        public bool enabled { get; set; }
    }

    /// <summary>State the host sets for a frame; presses and releases count in the frame they arrive.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        internal static readonly HashSet<int> buttonsDown = new HashSet<int>(), buttonsUp = new HashSet<int>();
        internal static readonly List<Action> queued = new List<Action>();
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool simulateMouseWithTouches { get; set; } = true;
        public static Vector3 mousePosition { get; internal set; }
        public static Vector3 acceleration { get; internal set; }
        public static Gyroscope gyro { get; } = new Gyroscope();
        public static Compass compass { get; } = new Compass();

        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        /// <summary>
        /// An axis name that is not in the table gives 0 in this stub, while Unity throws an
        /// ArgumentException for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return buttonsUp.Contains(button); }

        internal static void BeginFrame()
        {
            foreach (Action change in queued) change();
            queued.Clear();
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            keysUp.Clear();
            buttonsDown.Clear();
            buttonsUp.Clear();
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum ScreenOrientation { LandscapeLeft = 3 }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        internal static int screenWidth = 1280, screenHeight = 720;

        public static int width { get { return screenWidth; } }
        public static int height { get { return screenHeight; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static Resolution currentResolution { get { return new Resolution { width = screenWidth, height = screenHeight }; } }
    }

    /// <summary>An orthographic camera of size 5 that looks along +z; nothing is drawn.</summary>
    public class Camera : Behaviour
    {
        const float OrthographicSize = 5f;

        public Rect rect = new Rect(0, 0, 1, 1);

        /// <summary>The first enabled camera tagged MainCamera on an active object.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.roots.ToArray())
                {
                    foreach (Camera c in go.GetComponentsInChildren<Camera>())
                    {
                        if (c.enabled && c.CompareTag("MainCamera")) return c;
                    }
                }
                return null;
            }
        }

        public int pixelWidth { get { return (int)(Screen.width * rect.width); } }
        public int pixelHeight { get { return (int)(Screen.height * rect.height); } }
        public int scaledPixelWidth { get { return pixelWidth; } }
        public int scaledPixelHeight { get { return pixelHeight; } }

        /// <summary>
        /// The size is fixed at 5 and the camera's rotation is ignored, so only its position shifts
        /// the point. Unity uses the camera's own orthographicSize and full transform.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2f * OrthographicSize / pixelHeight;
            float centerX = rect.x * Screen.width + pixelWidth / 2f;
            float centerY = rect.y * Screen.height + pixelHeight / 2f;
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x - centerX) * unitsPerPixel, p.y + (position.y - centerY) * unitsPerPixel, p.z + position.z);
        }
    }

    public enum UserAuthorization { Microphone = 2 }

    public static class Application
    {
        internal static bool quitting;

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Storybook");
                }
                return path;
            }
        }

        /// <summary>
        /// This stub only sets a flag, while a built Unity player closes the application.
        /// </summary>
        public static void Quit() { quitting = true; }

        /// <summary>There is no browser here: the URL goes to standard output.</summary>
        public static void OpenURL(string url) { Console.WriteLine(url); }

        public static bool HasUserAuthorization(UserAuthorization mode)
        {
            return mode == UserAuthorization.Microphone && Microphone.device;
        }
    }

    /// <summary>Writes to standard error.</summary>
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Here progress jumps straight from 0 to 1, and the scene manager does not read
    /// allowSceneActivation. Unity holds a load at 0.9 until allowSceneActivation is true.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get { return isDone ? 1f : 0f; } }
        public bool allowSceneActivation { get; set; } = true;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal Type type;

        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }
}
