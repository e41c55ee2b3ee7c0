/*
 * Tracks one pending callback for an AdMob show attempt and makes sure it fires at most once.
 * InitEvent stores the callback, and the static flag bShowAdmobIng gates it. Whichever of
 * HandleOnAdOpened or the CheckTimeOut coroutine sees the flag set first clears it before
 * invoking, so the other does nothing. Both show methods store the callback and return false.
 */
using System;
using System.Collections;
using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobAds : MonoBehaviour
{
    /// <summary>
    /// Copied once at class initialization, so later changes to AdsIds are not seen here.
    /// </summary>
    public static string BANNERID = AdsIds.admobBannerId;
    public static string INTERSID = AdsIds.admobFullId;
    public static AdmobAds admobAds = null;
    public RewardBasedVideoAd rewardBasedVideo;

    public static BannerView _bannerView = null;
    private static InterstitialAd interstitial = null;

    private static InterstitialAd interstitial2 = null;
    private static InterstitialAd interstitial0 = null;

    public static bool bShowAdmobIng = false;

    private void Start()
    {

    }

    public void loadAdMobRewardVideo()
    {
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
    }

    public bool ShowAdMobRewardVideo()
    {
        return false;
    }

    public void showBanner()
    {

    }

    public void displayAdmobBanner()
    {


    }

    public void hideAdmobBanner()
    {

    }

    public void loadAdmob()
    {
    }

    public bool CheckInterstitialLoaded()
    {
        return false;
    }

    public bool showAdMobInterstitial(Action action)
    {
        InitEvent(action);
        return false;
    }

    public bool showAdMobInterstitialOnly(Action action)
    {
        InitEvent(action);

        return false;
    }

    public void loadAdMobInterstitial()
    {
    }

    public void loadAdMobInterstitial2()
    {
    }

    public void loadAdMobInterstitial0()
    {
    }

    public void InitEvent(Action action)
    {
        // Replaces any earlier callback, so only the latest one can fire.
        OnEventTrg = action;
    }

    /// <summary>
    /// Polls every 0.2 s. If the flag is still set 2 s after starting (e.g. started at t=10,
    /// checked at t≈12), it clears the flag and runs the callback. If no callback is stored, it
    /// stops without clearing the flag.
    /// </summary>
    IEnumerator CheckTimeOut()
    {
        float startTime = Time.time;
        while (bShowAdmobIng)
        {
            if (Time.time - startTime >= 2f)
            {
                if (bShowAdmobIng)
                {
                    if (OnEventTrg != null)
                    {
                        bShowAdmobIng = false;
                        OnEventTrg();
                        Debug.Log("CheckTimeOut OnEventTrg");
                    }
                    break;
                }
                break;
            }
            yield return new WaitForSeconds(0.2f);
        }
    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        if (bShowAdmobIng)
        {
            if (OnEventTrg != null)
            {
                bShowAdmobIng = false;
                OnEventTrg();
                Debug.Log("HandleOnAdOpened +OnEventTrg");
            }
        }
    }


    private Action OnEventTrg = null;
}
