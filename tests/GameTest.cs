using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh scene over its own prefs file, launched and driven as the example's
/// loop drives it; what the stand-ins print is kept in output.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    readonly string prefs = Path.GetTempFileName();

    protected GameTest()
    {
        Console.SetOut(output);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        Launch();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    /// <summary>Launches the game again, as a new process would, with these prefs saved first.</summary>
    protected void Launch(params string[] savedPrefs)
    {
        if (savedPrefs.Length > 0)
        {
            File.WriteAllLines(prefs, savedPrefs);
        }
        var statics = typeof(GameManager).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic));
        foreach (FieldInfo f in statics.Where(f => !f.IsLiteral && !f.IsInitOnly))
        {
            f.SetValue(null, null);
        }
        output.GetStringBuilder().Clear();
        Program.Launch();
    }

    protected static GameManager Gm => GameManager.instance;
    protected static UIManager Ui => UIManager.instance;
    protected string Output => output.ToString();
    protected string Prefs => File.ReadAllText(prefs);

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Run(line);
        }
    }

    protected static GameObject Find(string name) => EngineHost.Find(name);

    protected static Ball BallOf(int level, int i) => Find($"Level{level}Ball{i}").GetComponent<Ball>();

    /// <summary>Launches on a saved level and starts the game there.</summary>
    protected void StartAt(int level, params string[] morePrefs)
    {
        Launch(morePrefs.Append("Level=" + level).ToArray());
        Run("send GameManager StartGame", "wait 2");
    }

    /// <summary>Drags from a ball's point to another and releases there.</summary>
    protected static void Shoot(float x, float y, float toX, float toY)
    {
        Run(FormattableString.Invariant($"down {x} {y}"), FormattableString.Invariant($"move {toX} {toY}"), FormattableString.Invariant($"up {toX} {toY}"));
    }

    /// <summary>Clears a level past 1: the first ball merges into the second, which falls into the black hole.</summary>
    protected static void ClearLevel()
    {
        Shoot(1.5f, -3, -1.5f, -3);
        Run("wait 1.2");
        Shoot(-1.5f, -3, 0, 0);
        Run("wait 4");
    }
}
