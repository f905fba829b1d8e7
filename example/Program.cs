// The engine's host part: launches the scene and plays it on typed commands, one a line.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Runs the first frame, then one command per input line until a quit is requested or input
    /// ends. quitRequested is tested before each read, and a command's exception is printed without
    /// ending the loop.
    /// </summary>
    public static void Main()
    {
        Launch();
        string line;
        while (!EngineHost.quitRequested && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e);
            }
        }
    }

    /// <summary>Builds the scene and runs its first frame, where every script wakes and starts.</summary>
    public static void Launch()
    {
        Scene.Build();
        EngineHost.Frame();
    }

    /// <summary>
    /// send OBJECT METHOD [VALUE] | down X Y | move X Y | up X Y | key NAME | wait SECONDS | show OBJECT
    /// </summary>
    public static void Run(string line)
    {
        // Empty entries are dropped, so repeated spaces never shift the words. A missing word
        // throws IndexOutOfRangeException, which Main prints.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            return;
        }
        switch (w[0])
        {
            case "send":
                // The argument is every word from the fourth on, rejoined with single spaces.
                // "send X Say 12" passes the int 12, "send X Say hi there" passes "hi there", and
                // with only three words it is null.
                string value = string.Join(" ", w.Skip(3));
                Object(w[1]).SendMessage(w[2], w.Length < 4 ? null : int.TryParse(value, out int n) ? n : value);
                break;
            case "down":
                EngineHost.Press(Point(w));
                break;
            case "move":
                EngineHost.Hold(Point(w));
                break;
            case "up":
                EngineHost.Release(Point(w));
                break;
            case "key":
                EngineHost.Key(Enum.Parse<KeyCode>(w[1], true));
                break;
            case "wait":
                // Seconds become a rounded count of FrameSeconds frames: "wait 1" runs 50 frames
                // and "wait 0.001" runs none. The count ignores timeScale and stops early once a
                // quit is requested.
                for (int i = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / EngineHost.FrameSeconds); i > 0 && !EngineHost.quitRequested; i--)
                {
                    EngineHost.Frame();
                }
                break;
            case "show":
                Show(Object(w[1]));
                break;
            default:
                Console.WriteLine("unknown command: " + w[0]);
                break;
        }
    }

    static GameObject Object(string name) => EngineHost.Find(name) ?? throw new ArgumentException("no object named " + name);

    /// <summary>
    /// Invariant culture keeps '.' as the decimal point in any locale; z is always 0.
    /// </summary>
    static Vector3 Point(string[] w) => new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture), 0);

    static void Show(GameObject go)
    {
        Transform t = go.transform;
        Console.WriteLine($"{go.name}: active {go.activeSelf} (in hierarchy {go.activeInHierarchy}), tag {go.tag}, position {t.position}, scale {t.localScale}, angle {Format(t.eulerAngles.z)}");
        foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            // Only public instance fields and non-indexed properties declared below Component are
            // listed, so no getter needs index arguments. A getter that throws makes the whole
            // command print an error.
            var values = c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.DeclaringType.IsSubclassOf(typeof(Component)) && m.DeclaringType != typeof(Component) && (m is FieldInfo || m is PropertyInfo p && p.GetIndexParameters().Length == 0))
                .Select(m => m.Name + " " + Format(m is FieldInfo f ? f.GetValue(c) : ((PropertyInfo)m).GetValue(c)));
            Console.WriteLine($"  {c.GetType().Name}: {string.Join(", ", values)}");
        }
    }

    static string Format(object v)
    {
        switch (v)
        {
            case null:
                return "null";
            case string s:
                return "\"" + s + "\"";
            case float f:
                return f.ToString("0.###", CultureInfo.InvariantCulture);
            case UnityEngine.Object o:
                return o ? o.name : "null";
            // Dictionaries are matched before IEnumerable, and strings before both, since each is
            // also enumerable and would otherwise print as a plain list.
            case IDictionary d:
                return "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => k + " " + Format(d[k]))) + "}";
            case IEnumerable e:
                var items = e.Cast<object>().ToList();
                // More than 8 items prints only the count; otherwise each item is formatted
                // recursively.
                return items.Count > 8 ? $"[{items.Count} items]" : "[" + string.Join(", ", items.Select(Format)) + "]";
            default:
                return Convert.ToString(v, CultureInfo.InvariantCulture);
        }
    }
}
