/*
 * Acts as the scene's ad entry point through the static Ads.ads, which Start assigns, so any call
 * made before Start runs meets a null reference. The public show methods run a non-null callback
 * at once and synchronously, so callers carry on as though the ad had closed. showChartboost2 and
 * showUnityAds report true, and showAdMobInterstitialOnly reports false.
 */
using System;
using UnityEngine;

public class Ads : MonoBehaviour
{
    public static bool bFirst = true;

    public static bool HasPlayedGame = false;

    public static bool LoadingAdsShowed = false;

    private string msg = string.Empty;

    private float preTime;

    public static Ads ads;

    public static int showAdsCount = 0;

    private static int show3Ads = -1;
    private void Start()
    {
        Ads.ads = this;
    }

    //奖励视屏广告
    public void ShowRewardAds()
    {
        // Only stamps preTime; this method takes no callback.
        this.preTime = Time.time;
    }

    public void ShowRewardAdsChartboost()
    {

    }

    /// <summary>
    /// Unlike the other show methods, this leaves preTime unchanged.
    /// </summary>
    public void showAllAds(Action action)
    {
        if (action != null)
        {
            action();
        }
    }
    private bool showAdMobInterstitial(Action action)
    {
        return false;
    }

    public bool showAdMobInterstitialOnly(Action action)
    {
        this.preTime = Time.time;
        if (action != null)
        {
            action();
        }
        return false;
    }

    private bool showChartboost(Action action)
    {
        return false;
    }
    public bool showChartboost2(Action action)
    {
        this.preTime = Time.time;
        if (action != null)
        {
            action();
        }
        return true;
    }

    public bool showUnityAds(Action action)
    {
        this.preTime = Time.time;
        if (action != null)
        {
            action();
        }
        return true;
    }
    public void displayBanner()
    {
    }
    public void hideBanner()
    {

    }
    public void showAllAdsFromFocus()
    {
    }


    private void OnApplicationFocus(bool b)
    {
    }

    private void OnApplicationPause(bool b)
    {

    }

}
