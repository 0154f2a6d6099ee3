// Stand-in for the AdColony SDK's rewarded videos: a configured zone always has a video, and a video
// plays to its end at once.
using System;

public static class AdColony
{
    static string[] zones = new string[0];

    public static Action<bool, string> OnAdAvailabilityChange;
    public static Action<bool> OnVideoFinished;

    public static void Configure(string appVersion, string appId, string[] zoneIds) { zones = zoneIds; }

    public static bool IsVideoAvailable(string zoneId) { return Array.IndexOf(zones, zoneId) >= 0; }

    public static void ShowVideoAd(string zoneId) { OnVideoFinished?.Invoke(true); }

    internal static void Reset()
    {
        zones = new string[0];
        OnAdAvailabilityChange = null;
        OnVideoFinished = null;
    }
}
