/*
 * Plays races and checks the pause menu, the crash screen and the results screen, along with the
 * coins, experience, best scores and map locks a finished run leaves behind. Each test sets up a
 * map through Career or Timed, starts it with Race, and then feeds step strings to Do. It asserts
 * on the text that Do returns and on the live singletons. Crash and Win build on Race, so they
 * must be called on a map that is being played. Timed and Win write into the map object they are
 * given, and later calls see those changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ResultsTests : Play
{
    /// <summary>
    /// Looked up on each access rather than cached, so a test sees the instance that exists after a
    /// scene load.
    /// </summary>
    static Player player => PlayerManager.Instance.player;
    static LineCarControl car => GameMgr.Instance.lineCarControl;
    /// <summary>
    /// Indexes the career list directly; the tests use ids 0 to 4, so the list needs at least five
    /// maps.
    /// </summary>
    static Map Career(int id) => MapManager.Instance.mapList[id];

    /// <summary>
    /// Rewrites the single shared Temp map in place and returns it, so two calls hand back the same
    /// object with the last settings.
    /// </summary>
    static Map Timed(Map.GameMode mode, Map.GameWay way, int seconds)
    {
        Map map = MapManager.Instance.Temp;
        map.gameMode = mode;
        map.gameWay = way;
        map.passTime = seconds;
        return map;
    }

    /// <summary>Loads the map's race, runs the intro and holds the throttle, with no traffic.</summary>
    void Race(Map map)
    {
        // Seeding Unity's random generator before the scene loads makes traffic and timing repeat
        // from run to run.
        UnityEngine.Random.InitState(7);
        MapManager.Instance.currentMap = map;
        SceneManager.LoadScene("Play" + map.sceneId);
        Do("wait 4", "down btnThrottleA");
        // Set after the load and the intro wait, on whichever GameMgr instance exists by then.
        GameMgr.Instance.aiNum = 0;
    }

    /// <summary>An AI car stands head-on in the lane ahead; the car drives into it and the crash screen opens.</summary>
    CarAI Crash()
    {
        CarAI ai = PoolW.Instance.GetAICar();
        ai.BeforeGetObject();
        ai.type = AIType.Vertical;
        ai.speed = 0;
        // Places the car 20 units ahead along z. The 180° turn about y makes it face the player's
        // car, and speed 0 keeps it still, so the player's car is the one that closes the gap.
        ai.transform.position = car.transform.position + new Vector3(0, 0, 20);
        ai.transform.rotation = Quaternion.Euler(0, 180, 0);
        // Two seconds give the throttled car time to cover the 20 units and hit.
        Do("wait 2");
        return ai;
    }

    /// <summary>A career win: the map's mission made a 100 m distance, then the results' animation.</summary>
    string Win(Map map)
    {
        // Overwrites the career map's own mission, so a later Career(id) call returns the changed
        // map.
        map.gameType = Map.GameType.Distance;
        map.distance = 100;
        Race(map);
        // Eight seconds cover the 100 m run and the results animation before the screen text is
        // taken.
        return Do("wait 8", "show");
    }

    [Fact]
    public void PauseHidesTheControlsAndStopsTheRun()
    {
        Race(Career(0));
        string shown = Do("wait 1", "click btnPause", "show");
        // Read after the pause, so the equal values two seconds later show that neither the car
        // nor the clock moved.
        float z = car.transform.position.z, time = GameMgr.Instance.gameTime;
        Do("wait 2");
        Assert.Contains("btnResume", shown);
        Assert.DoesNotContain("btnThrottleA", shown);
        Assert.False(GamePlay.Instance.countDown.enabled);
        Assert.False(car.lineCarAudio.source.enabled);
        Assert.Equal(z, car.transform.position.z);
        Assert.Equal(time, GameMgr.Instance.gameTime);
    }

    [Fact]
    public void ResumeClosesTheMenuAndTheRunGoesOn()
    {
        Race(Career(0));
        string shown = Do("wait 1", "click btnPause", "wait 1", "click btnResume", "show");
        float z = car.transform.position.z, time = GameMgr.Instance.gameTime;
        Do("wait 1");
        Assert.DoesNotContain("btnResume", shown);
        Assert.Contains("btnThrottleA", shown);
        Assert.True(GamePlay.Instance.countDown.enabled);
        Assert.True(car.lineCarAudio.source.enabled && car.lineCarAudio.source.isPlaying);
        Assert.True(car.transform.position.z > z);
        // The race clock counts down, so a smaller value means time went on.
        Assert.True(GameMgr.Instance.gameTime < time);
    }

    [Fact]
    public void PauseSettingsApplyAtOnce()
    {
        Race(Career(0));
        string set = Do("click btnPause", "click btnShowSet", "show");
        Do("click btnSound", "click btnMirrors", "pick dropCamera 2", "pick dropControl 1");
        Assert.Contains("btnMirrors", set);
        Assert.DoesNotContain("btnResume", set);
        Assert.True(SetManager.Instance.SoundMute && car.lineCarAudio.source.mute);
        Assert.True(car.backCamera.activeSelf);
        Assert.Same(car.cameraFollow3, car.cameraContnier.parent);
        Assert.Equal(1, InputSystem.inputSystem.controller);
        Assert.Contains("btnResume", Do("click btnClose", "show"));
    }

    [Fact]
    public void MenuReturnsToTheGarageMenu()
    {
        Race(Career(0));
        string shown = Do("click btnPause", "click btnMenu", "wait 0.1", "show");
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
        Assert.Contains("btnPlay", shown);
        Assert.DoesNotContain("txtPlayerCoin", shown);
    }

    [Fact]
    public void RestartReloadsTheRace()
    {
        Race(Career(0));
        GamePlay before = GamePlay.Instance;
        Do("wait 2", "click btnPause", "click btnRestart", "wait 0.1");
        Assert.Equal("Play0", SceneManager.GetActiveScene().name);
        Assert.True(before == null);
        Assert.False(GameMgr.Instance.start);
        // A reloaded Play0 race starts again from a 60-second clock, not yet started.
        Assert.Equal(60, GameMgr.Instance.gameTime);
    }

    [Fact]
    public void WinShowsCompleteAndPaysTheRun()
    {
        int coins = player.Coins;
        string shown = Win(Career(2));
        Assert.Contains("txtTitle: COMPLETE", shown);
        Assert.Contains("txtAwardc: 2000", shown);
        // Carriage returns are stripped and the match ends at the newline, so only an enabled
        // button matches; a disabled one is shown as "btnNext (off)".
        Assert.Contains("btnNext\n", shown.Replace("\r", ""));
        // The coins the player gained must equal the figure shown on the results screen.
        Assert.Equal(player.Coins - coins, int.Parse(Text("txtCoins")));
        // Winning career map 2 opens map 3.
        Assert.False(Career(3).Locked);
    }

    [Fact]
    public void CancelAfterACrashPlaysTheResults()
    {
        Race(Career(0));
        Crash();
        string results = Do("click btnCancel", "wait 2", "show");
        Assert.Contains("txtDistance: ", results);
        // After a crash the run counts as a loss, so Next stays disabled.
        Assert.Contains("btnNext (off)", results);
        Assert.DoesNotContain("btnCancel", results);
    }

    [Fact]
    public void FreeContinueTakesTheHitCarAwayAndTheRunGoesOn()
    {
        Race(Career(0));
        CarAI ai = Crash();
        string shown = Do("click btnFree", "show");
        float z = car.transform.position.z;
        Do("wait 1");
        Assert.DoesNotContain("btnCancel", shown);
        Assert.Contains("btnPause", shown);
        Assert.False(ai.gameObject.activeSelf);
        // The run must be back to normal physics, not kinematic and without a trigger collider,
        // and not marked over.
        Assert.False(car.rigi.isKinematic || car.collider.isTrigger || GameMgr.Instance.over);
        Assert.True(car.transform.position.z > z);
    }

    [Fact]
    public void NextLoadsTheNextCareerMap()
    {
        Win(Career(2));
        Do("click btnNext", "wait 0.1");
        Assert.Equal("Play3", SceneManager.GetActiveScene().name);
        Assert.Same(Career(3), MapManager.Instance.currentMap);
    }

    [Fact]
    public void NextAfterTheLastMapReturnsToTheGarage()
    {
        Win(Career(4));
        Do("click btnNext", "wait 0.1");
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ResultsRestartAndMenu()
    {
        // A one-second time trial ends well within the following three-second wait.
        Race(Timed(Map.GameMode.TIME, Map.GameWay.One, 1));
        GamePlay before = GamePlay.Instance;
        Do("wait 3", "click btnRestart", "wait 0.1");
        Assert.Equal("Play0", SceneManager.GetActiveScene().name);
        Assert.True(before == null && GamePlay.Instance != null);
        // The path prefix picks the results screen's btnMenu rather than the pause menu's.
        Do("wait 4", "down btnThrottleA", "wait 3", "click OverView/btnMenu", "wait 0.1");
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ResultsButtonsReachTheSdk()
    {
        Race(Timed(Map.GameMode.TIME, Map.GameWay.One, 1));
        // The text Do returns records the platform calls the buttons make, so each button can be
        // checked without a device.
        string said = Do("wait 3", "click btnRate", "click btnShare", "click OverView/btnRank", "click OverView/btnLevel");
        Assert.Contains("Application.OpenURL: market://details?id=", said);
        Assert.Contains("GameManager.ShareOther", said);
        Assert.Contains("GameManager.ShowLeaderboardsRequested", said);
        Assert.Contains("GameManager.ShowAchievementsRequested", said);
    }

    [Fact]
    public void RatePromptShowsOnTheFirstTwoResultsAndCloses()
    {
        Race(Timed(Map.GameMode.TIME, Map.GameWay.One, 1));
        string first = Do("wait 3", "show");
        string closed = Do("click imgRate/btnClose", "show");
        // Each restart needs the four-second intro and the throttle again before another
        // one-second run ends.
        string second = Do("click btnRestart", "wait 4", "down btnThrottleA", "wait 3", "show");
        string third = Do("click btnRestart", "wait 4", "down btnThrottleA", "wait 3", "show");
        Assert.Contains("btnRate2", first);
        Assert.DoesNotContain("btnRate2", closed);
        Assert.Contains("btnRate2", second);
        // The third run only proves that it reached the results screen.
        Assert.Contains("txtTitle: FAILED", third);
        Assert.DoesNotContain("btnRate2", third);
    }

    [Fact]
    public void ARunPaysItsCoinsAndExperience()
    {
        int coins = player.Coins;
        Race(Timed(Map.GameMode.TIME, Map.GameWay.One, 2));
        Do("wait 4");
        // The three coin parts shown on screen are added up; the career award has to stay 0 in
        // this mode.
        int parts = int.Parse(Text("txtdisc")) + int.Parse(Text("txtmissc")) + int.Parse(Text("txthightspeedc"));
        Assert.Equal("0", Text("txtAwardc"));
        Assert.True(parts > 0);
        Assert.Equal(coins + parts, player.Coins);
        // Experience is the score divided by 10 with integer division, e.g. a score of 1234 gives
        // 123.
        Assert.Equal(int.Parse(Text("txtScore")) / 10, player.CurrentExp);
    }

    [Fact]
    public void ExperienceAtNeedExpRaisesTheLevelAndOpensItsLocks()
    {
        // One short of the threshold, so any run scoring 10 or more crosses it.
        player.CurrentExp = player.needExp - 1;
        Race(Timed(Map.GameMode.TIME, Map.GameWay.One, 2));
        Do("wait 4");
        Assert.Equal(2, player.CurLevel);
        // The new threshold is 150, and the leftover experience stays below it.
        Assert.Equal(150, player.needExp);
        Assert.True(player.CurrentExp < player.needExp);
        // Reaching level 2 opens the time trial one-way route but not the two-way route.
        Assert.False(player.TimeOneWayLocked);
        Assert.True(player.TimeTwoWayLocked);
        Assert.Equal("2", Text("txtLevel"));
    }

    [Fact]
    public void ABestTimeTrialScoreIsKeptWhenBeaten()
    {
        Race(Timed(Map.GameMode.TIME, Map.GameWay.One, 2));
        Do("wait 4");
        Assert.Equal(int.Parse(Text("txtScore")), (int)player.TimeOneScore);
        // The saved best equals the displayed score, and the unused two-way best stays 0.
        Assert.True(player.TimeOneScore > 0);
        Assert.Equal(0, player.TimeTwoScore);
    }

    [Fact]
    public void ABestEndlessScoreStaysWhenNotBeaten()
    {
        // A score no crash-ended run can reach, so the saved best must survive.
        player.EndLessTwoScore = 100000;
        Race(Timed(Map.GameMode.ENDLESS, Map.GameWay.Two, 0));
        Crash();
        Assert.True(GameMgr.Instance.over);
        Assert.Equal(100000, player.EndLessTwoScore);
        Assert.Equal(0, player.EndLessOneScore);
    }

    [Fact]
    public void OnlyACareerWinUnlocksTheNextMap()
    {
        Map map = Career(1);
        // One second is too short for the mission, so the run ends FAILED.
        map.passTime = 1;
        Race(map);
        Do("wait 3");
        Assert.Contains("txtTitle: FAILED", Do("show"));
        Assert.True(Career(2).Locked);
        Win(Career(4));
        // Indices 1 to 4 stay locked: failing map 1 opened nothing, and winning map 4 has no next
        // map to open.
        Assert.All(MapManager.Instance.mapList.GetRange(1, 4), m => Assert.True(m.Locked));
    }
}
