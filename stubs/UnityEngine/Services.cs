// Stand-in for the Unity engine: time, logging, saved values, input, scenes, the camera and the canvas, sound and
// animation, kept in memory and set by the host's side.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value; }
        /// <summary>
        /// Save does nothing here and values live only in memory, while Unity writes them to disk.
        /// </summary>
        public static void Save() { }
        public static void DeleteAll() { values.Clear(); }
    }

    public enum KeyCode
    {
        W,
        A,
        S,
        D,
        UpArrow,
        DownArrow,
        LeftArrow,
        RightArrow
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<int> buttons = new HashSet<int>();
        static readonly List<Touch> touches = new List<Touch>();

        public static Vector3 mousePosition { get; set; }

        // The host's side holds or lets go of a key or a mouse button.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down) held.Add(key); else held.Remove(key);
        }

        public static void SetMouseButton(int button, bool down)
        {
            if (down) buttons.Add(button); else buttons.Remove(button);
        }

        // The host's side puts fingers on the screen at these positions; none lifts them all.
        public static void SetTouches(params Vector2[] positions)
        {
            touches.Clear();
            touches.AddRange(positions.Select(position => new Touch { position = position }));
        }

        internal static void Clear()
        {
            held.Clear();
            buttons.Clear();
            touches.Clear();
            mousePosition = Vector3.zero;
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetMouseButton(int button) { return buttons.Contains(button); }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        /// <summary>
        /// Any axis name other than "Horizontal" reads the vertical keys here, while Unity throws
        /// for an axis that is not set up.
        /// </summary>
        public static float GetAxisRaw(string axisName)
        {
            bool horizontal = axisName == "Horizontal";
            bool positive = GetKey(horizontal ? KeyCode.D : KeyCode.W) || GetKey(horizontal ? KeyCode.RightArrow : KeyCode.UpArrow);
            bool negative = GetKey(horizontal ? KeyCode.A : KeyCode.S) || GetKey(horizontal ? KeyCode.LeftArrow : KeyCode.DownArrow);
            return (positive ? 1 : 0) - (negative ? 1 : 0);
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit() { quitting?.Invoke(); }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1920 by 1080 here, while Unity reports the real display or
        /// window.
        /// </summary>
        public static int width { get; } = 1920;
        public static int height { get; } = 1080;
    }

    /// <summary>
    /// An orthographic camera: orthographicSize world units from the centre to the top of the screen.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get { return Engine.LiveObjects().Where(o => o.activeSelf && o.CompareTag("MainCamera")).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        float PixelsPerUnit { get { return Screen.height / (2 * orthographicSize); } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 offset = position - transform.position;
            return new Vector3(offset.x * PixelsPerUnit + Screen.width / 2f, offset.y * PixelsPerUnit + Screen.height / 2f, offset.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + new Vector3((position.x - Screen.width / 2f) / PixelsPerUnit, (position.y - Screen.height / 2f) / PixelsPerUnit, position.z);
        }
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay,
        ScreenSpaceCamera,
        WorldSpace
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
    }

    public static class RectTransformUtility
    {
        // Without a camera the screen point is the world point, as on an overlay canvas.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 world = cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(screenPoint);
            Vector3 offset = world - rect.position;
            localPoint = new Vector2(offset.x / rect.localScale.x, offset.y / rect.localScale.y);
            return true;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { flags[name] = value; }
        public bool GetBool(string name) { return flags.TryGetValue(name, out bool value) && value; }
    }

    public class AudioSource : Behaviour
    {
        float level = 1;

        public bool isPlaying { get; private set; }
        public float volume { get { return level; } set { level = Mathf.Clamp01(value); } }

        /// <summary>
        /// isPlaying stays true once Play is called, while Unity clears it when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string active = "";

        public static Scene GetActiveScene() { return new Scene { name = active }; }

        // Every object that DontDestroyOnLoad does not keep is unloaded.
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject gameObject in Engine.LiveObjects().Where(o => !o.kept).ToList())
            {
                Object.Destroy(gameObject);
            }
            // The active scene name changes at once and no objects are loaded, while Unity
            // completes the load on the next frame.
            active = sceneName;
        }
    }
}
