// Stand-in for the Android native plugin: singletons, Google Play sign-in, achievements and
// leaderboards, AdMob banners and interstitials, and native dialogs. Each keeps what it was asked,
// so that the start can show it; sign-in connects at once.
using System;
using System.Collections.Generic;
using SA.Common.Data;
using UnityEngine;

namespace SA.Common.Data
{
    public enum GADBannerSize { SMART_BANNER }
    public enum GADInAppResolution { RESOLUTION_SUCCESS, RESOLUTION_FAILURE }
}

/// <summary>One GameObject with T, made on first use.</summary>
public static class SA_Singleton<T> where T : MonoBehaviour, new()
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null) instance = new GameObject(typeof(T).Name).AddComponent<T>();
            return instance;
        }
    }
}

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public class GooglePlayConnection : MonoBehaviour
{
    public static GPConnectionState state;

    public void Connect() { state = GPConnectionState.STATE_CONNECTED; }
}

public class GooglePlayManager : MonoBehaviour
{
    public readonly List<string> unlocked = new List<string>();
    public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

    public void UnlockAchievementById(string achievementId) { unlocked.Add(achievementId); }
    public void SubmitScoreById(string leaderboardId, long score) { scores[leaderboardId] = score; }
}

public class GoogleMobileAdBanner
{
    public readonly int id;
    public bool IsShown = true;

    public GoogleMobileAdBanner(int id) { this.id = id; }
    public void Show() { IsShown = true; }
    public void Hide() { IsShown = false; }
}

public class AndroidAdMobController : MonoBehaviour
{
    public string bannersUnitId, interstitialsUnitId;
    public readonly List<GoogleMobileAdBanner> banners = new List<GoogleMobileAdBanner>();
    public bool interstitialStarted, interstitialLoaded;
    public int interstitialsShown;
    public readonly List<GADInAppResolution> resolutions = new List<GADInAppResolution>();

    public event Action<string> OnAdInAppRequest;

    public void Init(string unitId) { bannersUnitId = unitId; }
    public void SetInterstisialsUnitID(string unitId) { interstitialsUnitId = unitId; }

    public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        var banner = new GoogleMobileAdBanner(banners.Count + 1);
        banners.Add(banner);
        return banner;
    }

    public void DestroyBanner(int id) { banners.RemoveAll(b => b.id == id); }

    public void StartInterstitialAd() { interstitialStarted = true; }
    public void LoadInterstitialAd() { interstitialLoaded = interstitialStarted; }

    public void ShowInterstitialAd()
    {
        if (!interstitialLoaded) return;
        interstitialLoaded = false;
        interstitialsShown++;
    }

    /// <summary>Stand-in only: an ad asks for an in-app purchase, as a press on the ad would.</summary>
    public void RequestInApp(string productId) { OnAdInAppRequest?.Invoke(productId); }

    public void RecordInAppResolution(GADInAppResolution resolution) { resolutions.Add(resolution); }
}

public enum AndroidDialogResult { YES, NO }

/// <summary>A native YES/NO dialog; the start answers the open one as the player's press.</summary>
public class AndroidDialog
{
    public static readonly List<AndroidDialog> open = new List<AndroidDialog>();

    public string title, message;
    public event Action<AndroidDialogResult> ActionComplete;

    public static AndroidDialog Create(string title, string message)
    {
        var dialog = new AndroidDialog { title = title, message = message };
        open.Add(dialog);
        return dialog;
    }

    public void Answer(AndroidDialogResult result)
    {
        open.Remove(this);
        ActionComplete?.Invoke(result);
    }
}
