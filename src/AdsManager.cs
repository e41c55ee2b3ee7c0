/*
 * Static entry points that forward to the Ads instance and notify a native Android class through a
 * lazily created AndroidJavaClass. Full and exit ads first run the callback through Ads, then call
 * the static Java method "full".
 */
using UnityEngine;

public class AdsManager
{
    public static bool bFirstFullAds = true; 
    private static AndroidJavaClass sharePluginClass;
    public static void ShowFullAds(System.Action action)
    {
        Ads.ads.showAllAds(action);
        Init();
        sharePluginClass.CallStatic("full");
    }
    public static void ShowExitAds(System.Action action)
    {
        Ads.ads.showChartboost2(action);
        Init();
        sharePluginClass.CallStatic("full");
    }
    public static void HideBanner()
    {
        Ads.ads.hideBanner();
    }
    public static void ShowBanner()
    {
        Ads.ads.displayBanner();
    }

    public static void GetFreeCoins()
    {
        // The integer overload of Range excludes 2, so each branch has equal chance.
        if (Random.Range(0, 2) == 0)
        {
            Ads.ads.ShowRewardAds();
        }
        else
        {
            Ads.ads.ShowRewardAdsChartboost();
        }
    }

    private static void Init()
    {
        if (sharePluginClass == null)
        {
            sharePluginClass = new AndroidJavaClass("com.unity3d.player.cross.s");
        }
    }
}
