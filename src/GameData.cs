/// <summary>
/// Fixed game tables. Car rows are indexed by car id (the index of its prefab in
/// GameContext.prefabs), so there must be a row for every vehicle prefab.
/// </summary>
public static class GameData
{
    #region Cars
    public static string[] carName = { "Falcon", "Viper", "Hornet", "Titan" };
    public static int[] carPrice = { 0, 10000, 20000, 40000 };

    /// <summary>
    /// Stats at upgrade level 0: top speed in km/h, brake and acceleration in m/s per second, fuel
    /// in seconds of nitro.
    /// </summary>
    public static int[] carBaseSpeed = { 160, 180, 170, 200 };
    public static int[] carBaseBrake = { 25, 28, 30, 32 };
    public static int[] carBaseFuel = { 6, 8, 7, 10 };
    public static int[] carBaseAcc = { 6, 8, 10, 10 };

    /// <summary>
    /// The stat reached by each upgrade: entry i is the stat at level i + 1, so a level equal to
    /// the row's length is the top level.
    /// </summary>
    public static int[][] carSpeed =
    {
        new int[] { 170, 180, 190, 200 },
        new int[] { 190, 200, 210, 220 },
        new int[] { 182, 194, 206, 218 },
        new int[] { 210, 220, 230, 240 },
    };
    public static int[][] carBrake =
    {
        new int[] { 28, 31, 34, 37 },
        new int[] { 31, 34, 37, 40 },
        new int[] { 33, 36, 39, 42 },
        new int[] { 36, 40, 44, 48 },
    };
    public static int[][] carFuel =
    {
        new int[] { 7, 8, 9, 10 },
        new int[] { 9, 10, 11, 12 },
        new int[] { 8, 9, 10, 11 },
        new int[] { 12, 14, 16, 18 },
    };
    public static int[][] carAcc =
    {
        new int[] { 7, 8, 9, 10 },
        new int[] { 9, 10, 11, 12 },
        new int[] { 11, 12, 13, 14 },
        new int[] { 12, 14, 16, 18 },
    };

    /// <summary>
    /// Upgrade prices indexed by the current level: level 2 costs entry 2 and becomes level 3.
    /// </summary>
    public static int[] maxspeed = { 1000, 2000, 4000, 6000 };
    public static int[] brake = { 800, 1600, 3200, 4800 };
    public static int[] fuel = { 800, 1600, 3200, 4800 };
    public static int[] acc = { 1000, 2000, 4000, 6000 };
    #endregion

    #region Locks
    /// <summary>
    /// Player levels that open each route and time of day. Level 1 is the first level, so a lock
    /// of level 1 is open from the start.
    /// </summary>
    public static int endlessOneWayLockedLevel = 1;
    public static int endlessTwoWayLockedLevel = 3;
    public static int timeOneWayLockedLevel = 2;
    public static int timeTwoWayLockedLevel = 4;
    public static int freeOneWayLockedLevel = 1;
    public static int freeTwoWayLockedLevel = 2;

    public static int scene0dayLockedLevel = 1;
    public static int scene0duskLockedLevel = 2;
    public static int scene0nightLockedLevel = 3;
    public static int scene1dayLockedLevel = 1;
    public static int scene1duskLockedLevel = 3;
    public static int scene1nightLockedLevel = 4;
    public static int scene2dayLockedLevel = 2;
    public static int scene2duskLockedLevel = 3;
    public static int scene2nightLockedLevel = 5;
    public static int scene3dayLockedLevel = 3;
    public static int scene3duskLockedLevel = 4;
    public static int scene3nightLockedLevel = 5;
    #endregion
}
