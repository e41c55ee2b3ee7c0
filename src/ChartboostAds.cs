/*
 * Keeps Chartboost setting flags, a static instance slot and a static bShowing flag.
 * showChartboost always reports false, so a caller checking its result proceeds as if nothing was
 * shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChartboostAds : MonoBehaviour {
    private bool autocache = true;
    private bool showInterstitial = true;
    private bool showMoreApps = true;
    private bool showRewardedVideo = true;

    private bool ageGate;
    private List<string> delegateHistory;

    public static ChartboostAds chartboostAds;


    private void OnEnable()
    {
    }

    private bool activeAgeGate = false;
    void Start () {
    }
    #region Chartboost Methods

    public static bool bShowing = false;
    public bool showChartboost()
    {
        return false;
    }

    public void loadChartboost()
    {
    }
    #endregion

}
