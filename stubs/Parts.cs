// Stand-in for the Unity engine: time, input, the camera, data parts (sprites, animators, UI) and
// host effects (audio, application, Android bridge, prefs), only the members the game's scripts and
// example/ call. Host effects are printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;

        public static float timeScale { get; set; } = 1;

        /// <summary>The frame's step, which inside FixedUpdate is the fixed step.</summary>
        public static float deltaTime { get; internal set; }

        public static float time => (float)now;
        public static float fixedTime => (float)now;
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public static class Input
    {
        internal static bool down, held, up;
        internal static KeyCode key;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode k) => key == k && k != KeyCode.None;

        internal static void Reset()
        {
            down = held = up = false;
            key = KeyCode.None;
            mousePosition = Vector3.zero;
        }
    }

    /// <summary>Screen units are world units.</summary>
    public class Camera
    {
        public static Camera main { get; } = new Camera();

        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class SpriteRenderer : Component
    {
        public Color color { get; set; } = Color.white;
        public int sortingOrder { get; set; }
    }

    /// <summary>Keeps its parameters; no controller plays, so no state is ever entered.</summary>
    public class Animator : Behaviour
    {
        public Dictionary<string, bool> bools { get; } = new Dictionary<string, bool>();

        /// <summary>How many times each trigger was set since it was last reset.</summary>
        public Dictionary<string, int> triggers { get; } = new Dictionary<string, int>();

        public void SetTrigger(string name) => triggers[name] = triggers.GetValueOrDefault(name) + 1;
        public void ResetTrigger(string name) => triggers.Remove(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
    }

    public struct AnimatorStateInfo
    {
        /// <summary>No controller plays, so the animator is in no named state.</summary>
        public bool IsName(string name) => false;
    }

    public class AnimationEvent
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            EngineHost.Print($"[Audio] {name} plays {clip?.name}");
        }

        public void Stop()
        {
            isPlaying = false;
            EngineHost.Print($"[Audio] {name} stops");
        }

        public void PlayOneShot(AudioClip clip, float volumeScale) => EngineHost.Print($"[Audio] one shot {clip.name} at volume {volumeScale}");
    }

    public static class AudioListener
    {
        internal static bool paused;

        public static bool pause
        {
            get => paused;
            set
            {
                paused = value;
                EngineHost.Print(value ? "[Audio] listener paused" : "[Audio] listener resumed");
            }
        }
    }

    public static class Application
    {
        public static bool isEditor => false;

        public static void OpenURL(string url) => EngineHost.Print("[Application] open " + url);

        public static void Quit()
        {
            EngineHost.Print("[Application] quit");
            EngineHost.quitRequested = true;
        }
    }

    /// <summary>Kept as key=value lines in the file PLAYERPREFS_FILE names (playerprefs.txt by default); each SetInt writes it.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        static string Path
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                return string.IsNullOrEmpty(path) ? "playerprefs.txt" : path;
            }
        }

        internal static void Load()
        {
            values.Clear();
            if (File.Exists(Path))
            {
                foreach (string[] kv in File.ReadAllLines(Path).Select(l => l.Split('=')).Where(kv => kv.Length == 2))
                {
                    values[kv[0]] = int.Parse(kv[1]);
                }
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            File.WriteAllLines(Path, values.Select(kv => kv.Key + "=" + kv.Value));
        }
    }

    /// <summary>Records the calls made on it; starting an activity prints the intent and its calls.</summary>
    public class AndroidJavaObject
    {
        readonly string className;
        readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className, params object[] args) => this.className = className;

        void Record(string method, object[] args) => calls.Add(method + "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject o ? o.className : a)) + ")");

        /// <summary>A call that returns an object returns this same one, as the intent builders do.</summary>
        public T Call<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            return this is T self ? self : default;
        }

        public void Call(string methodName, params object[] args)
        {
            Record(methodName, args);
            if (methodName == "startActivity" && args[0] is AndroidJavaObject intent)
            {
                EngineHost.Print($"[Android] {className} starts {intent.className}: {string.Join("; ", intent.calls)}");
            }
        }

        /// <summary>A static field's value is its qualified name.</summary>
        public T GetStatic<T>(string fieldName)
        {
            string qualified = className + "." + fieldName;
            return (T)(typeof(T) == typeof(string) ? (object)qualified : new AndroidJavaObject(qualified));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
