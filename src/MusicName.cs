/// <summary>
/// Names of the clips SoundManager loads from its ResDir.
/// </summary>
public class MusicName
{
    /// <summary>
    /// Each value is a clip's asset name under SoundManager's ResDir, so it must match that asset
    /// letter for letter; renaming a constant leaves loading unchanged, but changing a string also
    /// requires renaming the asset.
    /// </summary>
    public const string BGMName0 = "BGMName0";
    public const string click = "click";
    public const string coins = "coins";
    public const string Success = "Success";
    public const string Failed = "Failed";
    public const string ClockTicking = "ClockTicking";
    public const string MoneyCounter = "MoneyCounter";
    public const string dq = "dq";
    public const string ZQ = "ZQ";
    public const string Collsion = "Collsion";
    public const string Car_Horn2 = "Car_Horn2";
    public const string medium_horn_0 = "medium_horn_0";
    public const string medium_horn_1 = "medium_horn_1";
}
