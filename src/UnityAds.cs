/*
 * ShowAds and ShowRewardAds both return false. ShowRewardAds first switches zoneId from "video" to
 * "rewardedVideo", and that change persists for later calls on the same instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour
{
    private bool enableTestMode = false;
    public static UnityAds unityads;
    private string zoneId = "video";

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    public bool ShowAds()
    {
        return false;
    }

    public bool ShowRewardAds()
    {
        zoneId = "rewardedVideo";
        return false;
    }

    private void HandleShowResult(ShowResult result)
    {
    }
}
