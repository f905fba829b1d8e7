// Stand-in for the AdColony video ad plug-in: keeps the configured zones and "plays" a video by
// printing it, finishing it on the next frame as the real one does after the ad closes.
using System;
using UnityEngine;

public static class AdColony
{
    public static Action<bool> OnVideoFinished;

    static string[] zones = new string[0];

    internal static void Reset()
    {
        OnVideoFinished = null;
        zones = new string[0];
    }

    public static void Configure(string appVersion, string appId, params string[] zoneIds)
    {
        zones = zoneIds;
        EngineHost.Print($"[AdColony] configured {appId} ({appVersion}) with zones {string.Join(", ", zoneIds)}");
    }

    /// <summary>A video is there for every configured zone.</summary>
    public static bool IsVideoAvailable(string zoneId) => Array.IndexOf(zones, zoneId) >= 0;

    public static void ShowVideoAd(string zoneId)
    {
        EngineHost.Print("[AdColony] video ad playing in zone " + zoneId);
        EngineHost.Later(() =>
        {
            EngineHost.Print("[AdColony] video ad finished");
            OnVideoFinished?.Invoke(true);
        });
    }
}
