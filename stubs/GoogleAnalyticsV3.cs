// Stand-in for the Google Analytics plug-in: prints each hit it would send.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public static GoogleAnalyticsV3 instance;

    void Awake()
    {
        instance = this;
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        EngineHost.Print($"[Analytics] event {eventCategory} / {eventAction} / {eventLabel} / {value}");
    }

    public void LogScreen(string title)
    {
        EngineHost.Print("[Analytics] screen " + title);
    }
}
