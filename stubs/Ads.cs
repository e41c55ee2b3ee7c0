// Stand-ins for the ad services the scripts name: GoogleMobileAds.Api (AdMob),
// UnityEngine.Advertisements (Unity Ads) and the publisher's ad wall (RMD, GameWLManager, GameWL).
// Only the types are named; no ads are shown.
namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd { }
    public class BannerView { }
    public class InterstitialAd { }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }
}

public class RMD { }
public class GameWLManager { }
public class GameWL { }
