/// <summary>
/// Holds end-of-run results for the summary screen: score and coin breakdown, then level and
/// experience before and after the run.
/// </summary>
public class OverArgs
{
    #region MapFly Res
    public float score;
    public int coins;
    /// <summary>
    /// 距离
    /// </summary>
    public float dis;
    /// <summary>
    /// 失误 
    /// </summary>
    public int miss;
    /// <summary>
    /// 最高速度
    /// </summary>
    public float highSpeed;
    //miss 
    public int missCoins;
    //dis
    public int disCoins;
    //speedcoins
    public int highSpeedCoins;
    //award
    public int awardCoins;
    /// <summary>
    /// 地图id
    /// </summary>
    public int currentMapID;
    #endregion
    #region Level
    /// <summary>
    /// 飞机最高等级
    /// </summary>
    public int highLevel;
    /// <summary>
    /// 飞机之前等级
    /// </summary>
    public int lastLevel;
    /// <summary>
    /// 飞机之前经验
    /// </summary>
    public float lastExp;
    /// <summary>
    /// 飞机之前需要经验
    /// </summary>
    public float lastNeedExp;
    /// <summary>
    /// 飞机现在等级
    /// </summary>
    public int currentLevel;
    /// <summary>
    /// 飞机现在经验
    /// </summary>
    public float currentExp;
    /// <summary>
    /// 飞机现在需要经验
    /// </summary>
    public float currentNeedExp;
    #endregion
}
