/// <summary>
/// Holds identifiers for ad, analytics and Chartboost services as public strings; the const entries
/// are fixed at compile time, while the static fields get their values from the static constructor.
/// </summary>
public class AdsIds
{
    public const string developer = "";
    public const string game1 = " ";
    public const string game2 = " ";
    public const string game3 = " ";
    public const string game4 = " ";
    public const string game5 = " ";

    /// <summary>
    /// Runs once, before the class's static members are first used.
    /// </summary>
    static AdsIds()
    {
        admobBannerId = " ";
        admobFullId = "";
        admobRewardId = "";
        unityId = "";
        googleAnalysisId = "";
        chartboostAppId = "";
        chartboostAppSign = "";
    }

    /// <summary>
    /// These fields are public and not readonly, so any code can overwrite the values set in the
    /// static constructor.
    /// </summary>
    public static string admobBannerId;
    public static string admobFullId;
    public static string admobRewardId;
    public static string unityId;
    public static string googleAnalysisId;
    public static string chartboostAppId;
    public static string chartboostAppSign;
}
