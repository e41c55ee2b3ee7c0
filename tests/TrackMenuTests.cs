/*
 * Walks through the track-selection menu, from the car panel to the mode panel, then to the career
 * map panel or the scene and time-of-day panel, and on to Play. Each test clicks through with Do
 * and checks the player's coins and locks, the shared Temp and currentMap, and the shown text. Has
 * compares whole lines, so a bare name matches only an enabled control.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TrackMenuTests : Play
{
    /// <summary>
    /// The map view held by the presenter singleton, used for sprite and transform checks.
    /// </summary>
    static MapView View => ViewPresenterMono<MapViewPresenter, MapView>.Instance.ViewComponent;
    static Player P => PlayerManager.Instance.player;
    static Map Temp => MapManager.Instance.Temp;
    static Map Current => MapManager.Instance.currentMap;

    /// <summary>
    /// Strips carriage returns and splits the text into lines. An exact line match keeps "btnNext"
    /// from matching "btnNext (off)".
    /// </summary>
    static bool Has(string shown, string line) => shown.Replace("\r", "").Split('\n').Contains(line);

    [Fact]
    public void NextOnTheCarPanelOpensTheModePanel()
    {
        // Set before the panel opens, so its header shows these values.
        P.Coins = 7000;
        P.Tickets = 4;
        string shown = Do("click btnNext", "show");
        Assert.Contains("txtCurrentCarName: " + CarManager.Instance.currentCar.name, shown);
        Assert.Contains("txtPlayerCoin: 7000", shown);
        Assert.Contains("txtPlayerTickets: 4", shown);
        Assert.Contains("txtLevel: 1", shown);
        Assert.True(Has(shown, "btnCAREER") && Has(shown, "btnNext") && !Has(shown, "btnPlay"));
        Assert.DoesNotContain("txtCarCoin", shown);
    }

    [Fact]
    public void ModeButtonsShowTheModeBestScoreAndUnlockLevels()
    {
        P.EndLessOneScore = 321.7f;
        Do("click btnNext", "click btnENDLESS");
        Assert.Equal(Map.GameMode.ENDLESS, Temp.gameMode);
        Assert.Equal("ENDLESS", Text("txtGameMode"));
        // A best of 321.7 is shown as "321", truncated rather than rounded to 322.
        Assert.Equal("321", Text("txtHighestScore"));
        Assert.Equal(GameData.endlessTwoWayLockedLevel.ToString(), Text("txtTwoWayLocked"));
        // Endless has no one-way lock label, so Text returns null for it.
        Assert.Null(Text("txtOneWayLocked"));
        Do("click btnTIMETRIAL");
        Assert.Equal("TIME TRIAL", Text("txtGameMode"));
        Assert.Equal(GameData.timeOneWayLockedLevel.ToString(), Text("txtOneWayLocked"));
        Assert.Equal(GameData.timeTwoWayLockedLevel.ToString(), Text("txtTwoWayLocked"));
        Do("click btnFREERIDE");
        Assert.Equal(Map.GameMode.FREE, Temp.gameMode);
        Assert.Equal("FREE RIDE", Text("txtGameMode"));
        Do("click btnCAREER");
        Assert.Equal("CAREER", Text("txtGameMode"));
        // Career has no route buttons.
        Assert.DoesNotContain("btnOneWay", Do("show"));
    }

    [Fact]
    public void RouteButtonsChooseTheRoute()
    {
        Do("click btnNext", "click btnFREERIDE", "click btnOneWay");
        Assert.Equal(Map.GameWay.One, Temp.gameWay);
        Assert.Equal("One Way", Text("txtType"));
    }

    [Fact]
    public void UnlockButtonsBuyARouteAndATimeOfDay()
    {
        P.Coins = 10000;
        // With 10000 coins, unlocking the two-way route costs 5000, leaving 5000, and selects that
        // route.
        Do("click btnNext", "click btnENDLESS", "click btnTwoWayLocked");
        Assert.False(P.EndlessTwoWayLocked);
        Assert.Equal(Map.GameWay.Two, Temp.gameWay);
        Assert.Equal("Unlocked Succeed", Text("txtMessage"));
        Assert.Equal("5000", Text("txtPlayerCoin"));
        // The dusk unlock takes the remaining 5000 down to 0 and sets weather 1.
        string shown = Do("click btnNext", "click btnWeatherDuskLocked", "show");
        Assert.False(P.Scene0DuskLocked);
        Assert.Equal(1, Temp.weather);
        Assert.Contains("txtWeather: Dusk", shown);
        Assert.Contains("txtPlayerCoin: 0", shown);
        Assert.False(Has(shown, "btnWeatherDuskLocked"));
    }

    [Fact]
    public void NextInCareerShowsTheLastUnlockedMapAndItsMission()
    {
        // Unlocking map 1 makes it the last unlocked map, which Next in career should land on.
        MapManager.Instance.mapList[1].Locked = false;
        string shown = Do("click btnNext", "click btnNext", "show");
        Assert.Same(MapManager.Instance.mapList[1], Current);
        Assert.Contains("txtMapID: 2", shown);
        Assert.Contains("txtYellowNum: 3", shown);
        Assert.Contains("txtGreenNum: 2", shown);
        Assert.Contains("txtBuleNum: 1", shown);
        Assert.Contains("txtAward: 1500", shown);
        Assert.Contains("txtScene: Desert", shown);
        Assert.Contains("txtWeather: Dusk", shown);
        Assert.Contains("txtType: Two Way", shown);
        Assert.True(Has(shown, "btnPlay") && !Has(shown, "btnNext") && !Has(shown, "btnCAREER"));
        // Map 0 shows as passed, map 1 as the current map and map 2 as locked.
        Assert.Same(View.ok, View.selectMapImgs[0].sprite);
        Assert.Same(View.currentMap, View.selectMapImgs[1].sprite);
        Assert.Same(View.locked, View.selectMapImgs[2].sprite);
    }

    [Fact]
    public void NextInOtherModesShowsTheSceneAndTimeOfDayPanel()
    {
        string shown = Do("click btnNext", "click btnENDLESS", "click btnNext", "show");
        Assert.Contains("txtScene: Highway", shown);
        Assert.Contains("txtWeather: Day", shown);
        Assert.Contains("txtWeatherDuskLocked: " + GameData.scene0duskLockedLevel, shown);
        Assert.True(Has(shown, "btnSecne3") && Has(shown, "btnWeatherNightLocked") && Has(shown, "btnPlay"));
        Assert.False(Has(shown, "btnNext") || Has(shown, "btnENDLESS") || Has(shown, "txtMapID"));
    }

    [Fact]
    public void SceneAndTimeOfDayButtonsChooseThem()
    {
        P.Scene1NightLocked = false;
        string shown = Do("click btnNext", "click btnENDLESS", "click btnNext", "click btnSecne1", "click btnWeatherNight", "show");
        Assert.Equal(1, Temp.sceneId);
        Assert.Equal(2, Temp.weather);
        Assert.Contains("txtScene: Desert", shown);
        Assert.Contains("txtWeather: Night", shown);
        Assert.Contains("txtWeatherDuskLocked: " + GameData.scene1duskLockedLevel, shown);
        Assert.False(Has(shown, "btnWeatherNightLocked") || Has(shown, "btnWeatherDayLocked"));
    }

    [Fact]
    public void TappingACareerMapSelectsItAndDraggingPansWithinBounds()
    {
        // Tapping index 2 selects the third map, displayed as ID 3.
        Do("click btnNext", "click btnNext", "click 2");
        Assert.Same(MapManager.Instance.mapList[2], Current);
        Assert.Equal("3", Text("txtMapID"));
        Assert.Equal("2000", Text("txtAward"));
        Assert.Equal("Coast", Text("txtScene"));
        Assert.Equal("Night", Text("txtWeather"));
        var maps = View.imgMaps;
        Do("drag imgMaps 100 50", "wait 3");
        // After three seconds the view has moved at least half of a 100 by 50 drag.
        Assert.True(maps.localPosition.x > 50 && maps.localPosition.y > 25);
        Do("drag imgMaps -100000 100000", "wait 3");
        // An oversized drag stops at the pan bounds, (-500, 300, 0).
        Assert.Equal(new Vector3(-500, 300, 0), maps.localPosition);
    }

    [Fact]
    public void BackReturnsFromMapAndScenePanelsToModesAndFromModesToCars()
    {
        string shown = Do("click btnNext", "click btnNext", "click btnBack", "show");
        Assert.True(Has(shown, "btnCAREER") && Has(shown, "btnNext") && !Has(shown, "btnPlay"));
        Assert.DoesNotContain("txtMapID", shown);
        shown = Do("click btnENDLESS", "click btnOneWay", "click btnNext", "click btnBack", "show");
        Assert.Contains("txtGameMode: ENDLESS", shown);
        Assert.False(Has(shown, "btnSecne0") || Has(shown, "btnPlay"));
        shown = Do("click btnBack", "show");
        Assert.Contains("txtCarCoin", shown);
        Assert.DoesNotContain("btnCAREER", shown);
    }

    [Fact]
    public void PlayShowsTheLoadingOverlayAndLoadsTheMapsScene()
    {
        var load = View.load;
        Do("click btnNext", "click btnNext", "click btnPlay");
        Assert.True(load.activeSelf);
        Assert.Equal("Play0", SceneManager.GetActiveScene().name);
        Assert.Same(MapManager.Instance.mapList[0], Current);
    }

    [Fact]
    public void AnUnlockChargesOnlyWhenItCanPay()
    {
        // One coin short of the 5000 an unlock costs here.
        P.Coins = 4999;
        Do("click btnNext", "click btnTIMETRIAL", "click btnOneWayLocked");
        Assert.Equal("NOT Enough Coins", Text("txtMessage"));
        // Tries a second unlock of another kind, a night time of day, on the endless scene panel.
        Do("click btnCAREER", "click btnENDLESS", "click btnOneWay", "click btnNext", "click btnWeatherNightLocked");
        Assert.Equal("NOT Enough Coins", Text("txtMessage"));
        Assert.True(P.TimeOneWayLocked && P.Scene0NightLocked);
        Assert.Equal(4999, P.Coins);
        // The refused night unlock leaves the time of day at 0.
        Assert.Equal(0, Temp.weather);
    }

    [Fact]
    public void ALockedRouteFallsBackToNoneUntilTheLevelOpensIt()
    {
        // One-way is allowed in endless but locked in time trial, so switching modes drops the
        // route to No.
        Do("click btnNext", "click btnENDLESS", "click btnOneWay", "click btnTIMETRIAL");
        Assert.Equal(Map.GameWay.No, Temp.gameWay);
        Assert.Null(Text("txtType"));
        // Adding exactly needExp raises the player to the level that opens the time trial one-way
        // route.
        PlayerManager.Instance.AddExp(P.needExp);
        Do("click btnOneWay");
        Assert.Equal(GameData.timeOneWayLockedLevel, P.CurLevel);
        Assert.Equal(Map.GameWay.One, Temp.gameWay);
        Assert.DoesNotContain("btnOneWayLocked", Do("show"));
    }

    [Fact]
    public void NextIsOffWithNoRouteOutsideCareer()
    {
        Do("click btnNext", "click btnTIMETRIAL");
        Assert.Contains("btnNext (off)", Do("show"));
        Assert.Equal(Map.GameWay.No, Temp.gameWay);
        // Career needs no route, so there Next shows as enabled again.
        Assert.True(Has(Do("click btnCAREER", "show"), "btnNext"));
    }

    [Fact]
    public void PlayIsOffForALockedMapOrASceneWithEveryTimeOfDayLocked()
    {
        // Map 1 starts locked, so selecting it disables Play.
        Assert.Contains("btnPlay (off)", Do("click btnNext", "click btnNext", "click 1", "show"));
        Assert.True(Has(Do("click 0", "show"), "btnPlay"));
        // Back and Next return to the last unlocked map, so Play is enabled again.
        Assert.True(Has(Do("click 4", "click btnBack", "click btnNext", "show"), "btnPlay"));
        // Scene 3 with every time of day still locked leaves nothing to play.
        Assert.Contains("btnPlay (off)", Do("click btnBack", "click btnENDLESS", "click btnOneWay", "click btnNext", "click btnSecne3", "show"));
        // Opening one time of day, dusk, is enough to enable Play for scene 3.
        P.Scene3DuskLocked = false;
        Assert.True(Has(Do("click btnSecne3", "show"), "btnPlay"));
    }
}
