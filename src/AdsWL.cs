/*
 * Holds shared static request state. getAds resets ret to -1 and then yields one frame. getRMD
 * replaces the shared static rmd with a new RMD whatever postRet holds.
 */
using System.Collections;

using UnityEngine;
using System.Collections.Generic;

public class AdsWL
{
    public const string Server = "";
    public static bool bTest = false;
    public static string session = null;
    public static int ret = -1;
    public static RMD rmd = null;
    public static GameWLManager gameWLManager = new GameWLManager();

    public static bool bUpdateImageToBtn = false;

    private void ResetRet()
    {
        ret = -1;
    }

    private RMD getRMD(string postRet)
    {
        rmd = new RMD();
        return rmd;
    }

    public IEnumerator getAds()
    {
        ResetRet();

        yield return null;
    }
    private void getAdsRet(string postRet)
    {
    }

    public void ParseWeaponsXml(string text)
    {
    }
}
