/*
 * Shows AdColony rewarded videos and grants a reward after one finishes. Each public entry point
 * stores a reward code in type before asking for a video. OnVideoFinished, registered in Start,
 * reads that code, grants oil, diamonds or a continue, and then clears it. Start must run first so
 * the ids are set before any video request.
 */
using UnityEngine;

public class ADColonyManager : MonoBehaviour
{
    string appVersion = "1.0";
    string appId = string.Empty;
    string zoneId = string.Empty;

    public OilEmitter oilEmitter;

    /// <summary>
    /// Pending reward code: 1 gives 10 oil and 10 diamonds, 2 gives 20 of each and resets the ads
    /// button, 3 continues the run, and 0 means nothing is pending.
    /// </summary>
    int type = 0;

    // Start is called before the first frame update
    void Start()
    {
        // Runs before Configure because appId and zoneId start empty.
        ConfigureZoneString();
        AdColony.Configure(appVersion, appId, new string[] { zoneId });

        AdColony.OnAdAvailabilityChange = OnAdAvailabilityChange;
        AdColony.OnVideoFinished = OnVideoFinished;
    }

    public void RewardedVideo10()
    {
        // If no video is available, nothing is shown and type keeps this value until another call
        // overwrites it.
        type = 1;

        if(AdColony.IsVideoAvailable(zoneId))
        {
            AdColony.ShowVideoAd(zoneId);
        }
    }

    public void RewardedVideo20()
    {
        type = 2;

        if (AdColony.IsVideoAvailable(zoneId))
        {
            AdColony.ShowVideoAd(zoneId);
        }
    }

    public void ContinueVideo()
    {
        type = 3;

        if (AdColony.IsVideoAvailable(zoneId))
        {
            AdColony.ShowVideoAd(zoneId);
        }
    }

    private void ConfigureZoneString()
    {
        appId = "YOUR_ADCOLONY_APP_ID";
        zoneId = "YOUR_ADCOLONY_ZONE_ID";
    }

    private void OnAdAvailabilityChange(bool availability, string zoneId)
    {
        if (availability && zoneId == zoneId)
        {

        }
    }

    private void OnVideoFinished(bool success)
    {
        // A failed video grants nothing and returns before the reset below, so type stays set.
        if (!success)
        {
            return;
        }

        if (type == 1)
        {
            oilEmitter.EmitOil(10);
            PlayManager.instance.AddDiamond(10);
        }
        else if(type == 2)
        {
            oilEmitter.EmitOil(20);
            PlayManager.instance.AddDiamond(20);
            PlayManager.instance.ResetBtnUnityAds();
        }
        else if(type == 3)
        {
            PlayManager.instance.ContinueStart(false);
        }
        // Cleared so that a later finish event with no new request grants nothing.
        type = 0;
    }
}
