// Stand-in for the Unity engine: the player loop, time, input, coroutines and invokes, and what a
// host needs to drive them (run a frame, set the mouse and keys, reset to an empty scene).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameSeconds = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Repeat> invokes = new List<Repeat>();
        static List<Action> nextFrame = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frame;

        /// <summary>Set by Application.Quit: the host ends its loop.</summary>
        public static bool quitRequested { get; internal set; }

        /// <summary>A coroutine or invoke, started and stopped by its script and method name.</summary>
        class Scheduled
        {
            public MonoBehaviour owner;
            public string name;
            public bool stopped;
        }

        class Routine : Scheduled
        {
            public IEnumerator body;
            public int frame;
            public double until;
        }

        class Repeat : Scheduled
        {
            public double next;
            public float rate;
        }

        static void Stop<T>(List<T> list, MonoBehaviour owner, string name) where T : Scheduled
        {
            foreach (T s in list.Where(s => s.owner == owner && s.name == name).ToList())
            {
                s.stopped = true;
                list.Remove(s);
            }
        }

        /// <summary>Empties the scene and the services, and reloads the prefs file.</summary>
        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            nextFrame.Clear();
            frame = 0;
            quitRequested = false;
            Time.timeScale = 1;
            Time.now = 0;
            Time.deltaTime = 0;
            Input.Reset();
            AudioListener.paused = false;
            Physics2D.Reset();
            PlayerPrefs.Load();
            AdColony.Reset();
            GooglePlayGames.PlayGamesPlatform.Reset();
            GoogleAnalyticsV3.instance = null;
        }

        /// <summary>Finds an object by name, active or not.</summary>
        public static GameObject Find(string name) => objects.FirstOrDefault(o => o.name == name);

        /// <summary>Mouse button 0 pressed at a world point, for one frame; it stays held until Release.</summary>
        public static void Press(Vector3 point) => Mouse(point, true, true, false);

        public static void Hold(Vector3 point) => Mouse(point, false, true, false);

        public static void Release(Vector3 point) => Mouse(point, false, false, true);

        static void Mouse(Vector3 point, bool down, bool held, bool up)
        {
            Input.mousePosition = point;
            Input.down = down;
            Input.held = held;
            Input.up = up;
            Frame();
            Input.down = Input.up = false;
        }

        /// <summary>A key pressed for one frame.</summary>
        public static void Key(KeyCode key)
        {
            Input.key = key;
            Frame();
            Input.key = KeyCode.None;
        }

        /// <summary>
        /// One frame of FrameSeconds times timeScale: newly active scripts get Awake then Start, then
        /// with time running one fixed step (FixedUpdate, then physics), then Update, invokes and
        /// coroutines.
        /// </summary>
        public static void Frame()
        {
            frame++;
            var joined = Scripts().ToList();
            foreach (MonoBehaviour b in joined.Where(b => !b.awoken))
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (MonoBehaviour b in joined.Where(b => !b.started))
            {
                if (Running(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            var due = nextFrame;
            nextFrame = new List<Action>();
            due.ForEach(a => a());

            float dt = FrameSeconds * Time.timeScale;
            Time.deltaTime = dt;
            if (dt > 0)
            {
                Time.now += dt;
                Each("FixedUpdate");
                Physics2D.Step();
            }
            Each("Update");
            RunInvokes();
            RunRoutines();
        }

        static IEnumerable<MonoBehaviour> Scripts() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>());

        /// <summary>Checked again before each call, since an earlier script may have changed it.</summary>
        static bool Running(MonoBehaviour b) => b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;

        static void Each(string message)
        {
            foreach (MonoBehaviour b in Scripts().Where(b => b.started).ToList())
            {
                if (Running(b))
                {
                    Call(b, message);
                }
            }
        }

        /// <summary>Runs an action at the start of the next frame.</summary>
        internal static void Later(Action action) => nextFrame.Add(action);

        internal static void Print(string line) => Console.WriteLine(line);

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
                }
                methods[(type, name)] = m;
            }
            return m;
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>Calls a script's method by name when it has one, with the argument when it takes one.</summary>
        internal static object Call(MonoBehaviour target, string name, object arg = null)
        {
            MethodInfo m = Method(target.GetType(), name);
            if (m == null)
            {
                return null;
            }
            return Invoke(target, m, m.GetParameters().Length == 0 ? new object[0] : new[] { arg });
        }

        internal static void StartRoutine(MonoBehaviour owner, string name)
        {
            var r = new Routine { owner = owner, name = name, body = (IEnumerator)Call(owner, name) };
            routines.Add(r);
            Advance(r);
        }

        static void Advance(Routine r)
        {
            if (!r.body.MoveNext() || r.stopped)
            {
                routines.Remove(r);
                return;
            }
            r.frame = frame;
            r.until = r.body.Current is WaitForSeconds w ? Time.now + w.seconds - 1e-6 : 0;
        }

        internal static void StopRoutines(MonoBehaviour owner, string name) => Stop(routines, owner, name);

        /// <summary>A coroutine resumes from the next frame on, once its scaled wait is over; it ends with its object.</summary>
        static void RunRoutines()
        {
            foreach (Routine r in routines.ToList())
            {
                if (r.stopped || r.frame == frame || Time.now < r.until)
                {
                    continue;
                }
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(r);
                    continue;
                }
                Advance(r);
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string name, float time, float rate)
        {
            invokes.Add(new Repeat { owner = owner, name = name, next = Time.now + time, rate = rate });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string name) => Stop(invokes, owner, name);

        static void RunInvokes()
        {
            foreach (Repeat r in invokes.ToList())
            {
                while (!r.stopped && !r.owner.destroyed && Time.now + 1e-6 >= r.next)
                {
                    r.next += r.rate;
                    Call(r.owner, r.name);
                }
            }
        }
    }
}
