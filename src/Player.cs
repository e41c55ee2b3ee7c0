using System;

/// <summary>
/// The player's save: money, level, daily sign-in, route and time-of-day locks, best scores.
/// </summary>
public class Player
{
    public int Coins = 5000;
    public int Tickets = 2;

    public int CurLevel = 1;
    public int CurrentExp = 0;
    /// <summary>
    /// Experience needed for the next level; above zero, since the level bars divide by it.
    /// </summary>
    public int needExp = 100;

    /// <summary>
    /// Days claimed so far, and the time of the last claim (the start time before any claim).
    /// </summary>
    public int SignDay = 0;
    public int Year;
    public int Month;
    public int Day;
    public int Hour;
    public int Minute;
    public int Second;

    public bool EndlessOneWayLocked = true;
    public bool EndlessTwoWayLocked = true;
    public bool TimeOneWayLocked = true;
    public bool TimeTwoWayLocked = true;
    public bool FreeOneWayLocked = true;
    public bool FreeTwoWayLocked = true;

    public bool Scene0DayLocked = true;
    public bool Scene0DuskLocked = true;
    public bool Scene0NightLocked = true;
    public bool Scene1DayLocked = true;
    public bool Scene1DuskLocked = true;
    public bool Scene1NightLocked = true;
    public bool Scene2DayLocked = true;
    public bool Scene2DuskLocked = true;
    public bool Scene2NightLocked = true;
    public bool Scene3DayLocked = true;
    public bool Scene3DuskLocked = true;
    public bool Scene3NightLocked = true;

    /// <summary>
    /// Best endless and time-trial scores per route.
    /// </summary>
    public float EndLessOneScore;
    public float EndLessTwoScore;
    public float TimeOneScore;
    public float TimeTwoScore;

    public Player()
    {
        DateTime now = DateTime.Now;
        Year = now.Year;
        Month = now.Month;
        Day = now.Day;
        Hour = now.Hour;
        Minute = now.Minute;
        Second = now.Second;
        OpenLocks();
    }

    /// <summary>
    /// Opens every lock whose GameData level CurLevel has reached. Locks never close again, so one
    /// bought with coins stays open.
    /// </summary>
    public void OpenLocks()
    {
        EndlessOneWayLocked &= CurLevel < GameData.endlessOneWayLockedLevel;
        EndlessTwoWayLocked &= CurLevel < GameData.endlessTwoWayLockedLevel;
        TimeOneWayLocked &= CurLevel < GameData.timeOneWayLockedLevel;
        TimeTwoWayLocked &= CurLevel < GameData.timeTwoWayLockedLevel;
        FreeOneWayLocked &= CurLevel < GameData.freeOneWayLockedLevel;
        FreeTwoWayLocked &= CurLevel < GameData.freeTwoWayLockedLevel;

        Scene0DayLocked &= CurLevel < GameData.scene0dayLockedLevel;
        Scene0DuskLocked &= CurLevel < GameData.scene0duskLockedLevel;
        Scene0NightLocked &= CurLevel < GameData.scene0nightLockedLevel;
        Scene1DayLocked &= CurLevel < GameData.scene1dayLockedLevel;
        Scene1DuskLocked &= CurLevel < GameData.scene1duskLockedLevel;
        Scene1NightLocked &= CurLevel < GameData.scene1nightLockedLevel;
        Scene2DayLocked &= CurLevel < GameData.scene2dayLockedLevel;
        Scene2DuskLocked &= CurLevel < GameData.scene2duskLockedLevel;
        Scene2NightLocked &= CurLevel < GameData.scene2nightLockedLevel;
        Scene3DayLocked &= CurLevel < GameData.scene3dayLockedLevel;
        Scene3DuskLocked &= CurLevel < GameData.scene3duskLockedLevel;
        Scene3NightLocked &= CurLevel < GameData.scene3nightLockedLevel;
    }
}
