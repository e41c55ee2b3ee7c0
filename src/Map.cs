/// <summary>
/// A track to race: scene, time of day, route and mode, and for a career map its mission, award
/// and lock.
/// </summary>
public class Map
{
    /// <summary>
    /// CAREER to FREE follow the order of the mode buttons MapView sends as 0..3. MISS is the mode
    /// of the career maps themselves.
    /// </summary>
    public enum GameMode
    {
        CAREER,
        ENDLESS,
        TIME,
        FREE,
        MISS,
    }

    /// <summary>
    /// One and Two follow the route buttons MapView sends as 0 and 1; No is no route chosen.
    /// </summary>
    public enum GameWay
    {
        One,
        Two,
        No,
    }

    /// <summary>
    /// The mission of a career map: overtake (near misses), collect props, or reach a distance.
    /// </summary>
    public enum GameType
    {
        Miss,
        Prop,
        Distance,
    }

    /// <summary>
    /// The index in MapManager.mapList.
    /// </summary>
    public int Id;
    /// <summary>
    /// The race scene is "Play" + sceneId.
    /// </summary>
    public int sceneId;
    /// <summary>
    /// 0 day, 1 dusk, 2 night.
    /// </summary>
    public int weather;
    public GameMode gameMode;
    public GameWay gameWay;
    public GameType gameType;

    /// <summary>
    /// Near misses to make, for an overtake mission.
    /// </summary>
    public int missNum;
    /// <summary>
    /// Seconds the mission allows.
    /// </summary>
    public int passTime;
    /// <summary>
    /// Props of each colour to collect, for a prop mission.
    /// </summary>
    public int yellowCard;
    public int greenCard;
    public int blueCard;
    /// <summary>
    /// Metres to reach, for a distance mission.
    /// </summary>
    public float distance;
    /// <summary>
    /// Coins paid for winning the mission.
    /// </summary>
    public int award;
    public bool Locked;
}
