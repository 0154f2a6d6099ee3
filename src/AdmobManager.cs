/*
 * Runs AdMob banner and interstitial ads through the AndroidAdMobController singleton, gated on
 * the player's ad-removal flag. Start sets up both ad units, hooks the in-app request event and
 * creates a bottom-center smart banner that the other methods act on. ReadyInterstitialAd loads an
 * interstitial that ShowInterstitialAd displays later. playerData must be assigned before Start,
 * because most entry points read its flag first.
 */
using SA.Common.Data;
using UnityEngine;

public class AdmobManager : MonoBehaviour
{
    private const string MY_BANNERS_AD_UNIT_ID = "YOUR_ADMOB_BANNER_AD_UNIT_ID";

    private const string MY_INTERSTISIALS_AD_UNIT_ID = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

    public PlayerData playerData;

    private GoogleMobileAdBanner banner;

    // Use this for initialization
    void Start()
    {
        // With ad removal bought, nothing is initialized and banner stays null, so the hide, show
        // and destroy calls do nothing.
        if (playerData.player.isNoAds)
            return;

        SA_Singleton<AndroidAdMobController>.Instance.Init(MY_BANNERS_AD_UNIT_ID);
        SA_Singleton<AndroidAdMobController>.Instance.SetInterstisialsUnitID(MY_INTERSTISIALS_AD_UNIT_ID);

        SA_Singleton<AndroidAdMobController>.Instance.OnAdInAppRequest += OnInAppRequest;

        // Keeps a second banner from being created if one is already held.
        if (banner == null)
        {
            banner = SA_Singleton<AndroidAdMobController>.Instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
        }
    }

    public void ReadyInterstitialAd()
    {
        if (playerData.player.isNoAds)
            return;

        // Start then Load prepares the interstitial; showing it is a separate call to
        // ShowInterstitialAd.
        SA_Singleton<AndroidAdMobController>.Instance.StartInterstitialAd();
        SA_Singleton<AndroidAdMobController>.Instance.LoadInterstitialAd();
    }

    public void ShowInterstitialAd()
    {
        if (playerData.player.isNoAds)
            return;

        SA_Singleton<AndroidAdMobController>.Instance.ShowInterstitialAd();
    }

    /// <summary>
    /// Destroy and hide skip the isNoAds check and rely on banner staying null when ads were never
    /// set up.
    /// </summary>
    public void DestroyBanner()
    {
        if (banner != null)
        {
            SA_Singleton<AndroidAdMobController>.Instance.DestroyBanner(banner.id);
        }
    }

    public void HideBanner()
    {
        if (banner != null)
        {
            banner.Hide();
        }
    }

    public void ShowBanner()
    {
        if (playerData.player.isNoAds)
            return;

        if (banner != null)
        {
            banner.Show();
        }
    }

    void OnInAppRequest(string productId)
    {
        // Each in-app request from an ad is answered as a success, whatever the product id.
        SA_Singleton<AndroidAdMobController>.Instance.RecordInAppResolution(GADInAppResolution.RESOLUTION_SUCCESS);
    }
}
