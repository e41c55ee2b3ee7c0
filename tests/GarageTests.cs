/*
 * Exercises the garage scene end to end. Each test gets a freshly started game from Play's
 * constructor, acts through Do with the host's commands (click, key, pick, wait, show) and reads
 * labels through Text, which runs a show and returns null for a label that isn't listed. Model
 * state is seeded or checked directly on the PlayerManager, CarManager and presenter singletons,
 * so the expected numbers build on the launch state: 5000 coins, two tickets and car 0 unlocked.
 * Several tests check both a printed label and the model field behind it, so a change to either
 * one is caught.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The garage: menu, car shop, upgrades, paint, sign-in, bonus reel, rewards, settings.</summary>
public class GarageTests : Play
{
    /// <summary>
    /// These shorthands re-read the singletons on every use, so they follow a car switch or a scene
    /// reload instead of holding an old instance.
    /// </summary>
    static Player P => PlayerManager.Instance.player;
    static Car Current => CarManager.Instance.currentCar;
    /// <summary>
    /// Reads the color of the body material on the model that is shown, so it reflects a swatch
    /// preview as well as an applied color. Current.Color changes only on apply.
    /// </summary>
    static Color Paint => CarsViewPresenter.Instance.ViewComponent.CurrCarObj.GetComponent<PlayShare>().bodyMaterial.GetColor("_DiffuseColor");

    [Fact]
    public void MenuButtonsOpenTheirPanelsAndReachTheSdk()
    {
        // From the car panel shown at launch, btnBack leads to the main menu, which lists btnMore
        // and has no player coin label.
        Assert.Contains("btnMore", Do("click btnBack", "show"));
        Assert.Null(Text("txtPlayerCoin"));
        // These four buttons don't leave the game; they only print the platform call they would
        // make, so the test checks that text. The leaderboard and achievement lines carry the
        // player's current MapLevel.
        string sdk = Do("click btnRate", "click btnShare", "click btnRank", "click btnLevel");
        Assert.Contains("Application.OpenURL: market://details?id=com.speed.racing.fever.turbo.vip", sdk);
        Assert.Contains("ShareOther: com.speed.racing.fever.turbo.vip", sdk);
        Assert.Contains("ShowLeaderboardsRequested: score " + PlayerManager.Instance.MapLevel, sdk);
        Assert.Contains("ShowAchievementsRequested: level " + PlayerManager.Instance.MapLevel, sdk);
        Do("click btnMore");
        Assert.Equal("MORE", Text("txtTitle"));
        // The More panel shares the txtTitle label with the quit prompt, but it has no Yes button.
        Assert.DoesNotContain("btnYes", Do("show"));
        Do("click btnClose", "click btnSet");
        Assert.Contains("btnSound", Do("show"));
        // The settings close button is named with its panel path because the More panel also shows
        // a btnClose. btnPlay then returns to the car panel, which shows the coin label again.
        Do("click SetView/btnClose", "click btnPlay");
        Assert.Equal("5000", Text("txtPlayerCoin"));
        Assert.DoesNotContain("btnMore", Do("show"));
    }

    [Fact]
    public void ExitAndEscapeOpenTheQuitPromptWhereNoClosesAndYesQuits()
    {
        Do("click btnBack", "click btnExit");
        Assert.Equal("QUIT", Text("txtTitle"));
        Do("click btnNo");
        Assert.Null(Text("txtTitle"));
        // Escape on the main menu opens the same prompt as btnExit.
        Do("key Escape");
        Assert.Equal("QUIT", Text("txtTitle"));
        Assert.Contains("Application.Quit", Do("click btnYes"));
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void NextAndPreviousCarShowItsModelStatsAndLock()
    {
        // btnUp opens the upgrade panel over the car panel, so the labels of both are listed for
        // car 1: price 10000, speed 180, next upgrade speed 190, fuel upgrade price 800,
        // acceleration LV1.
        Do("click btnNextCar", "click btnUp");
        Assert.Equal("Vehicle1(Clone)", CarsViewPresenter.Instance.ViewComponent.CurrCarObj.name);
        Assert.Equal("CarPos", CarsViewPresenter.Instance.ViewComponent.CurrCarObj.transform.parent.name);
        Assert.Equal("10000", Text("txtCarCoin"));
        Assert.Equal("180", Text("txtSpeed"));
        Assert.Equal("28", Text("txtBrake2"));
        Assert.Equal("190", Text("txtNextSpeed"));
        Assert.Equal("800", Text("txtFuelUpCoins"));
        Assert.Equal("LV1", Text("txtAccLevel"));
        Assert.Contains("btnBuyCar", Do("show"));
        // Car 0 is unlocked at launch, shows price 0 and lists no buy button.
        Do("click btnPreCar");
        Assert.Equal("0", Text("txtCarCoin"));
        Assert.Equal("160", Text("txtSpeed"));
        Assert.DoesNotContain("btnBuyCar", Do("show"));
        // Counting PlayShare models under CarPos, inactive ones included, shows that switching
        // cars replaces the shown model instead of adding a second one.
        Assert.Single(CarsViewPresenter.Instance.ViewComponent.CurrCarObj.transform.parent.GetComponentsInChildren<PlayShare>(true));
    }

    [Fact]
    public void BuyingWithEnoughCoinsUnlocksTheCarAndTakesItsPrice()
    {
        // 12000 minus car 1's price of 10000 leaves the 2000 checked below.
        P.Coins = 12000;
        Do("click btnNextCar", "click btnBuyCar");
        Assert.Equal("Unlock Success", Text("txtMessage"));
        Assert.False(Current.Locked);
        Assert.Equal("2000", Text("txtPlayerCoin"));
        Assert.DoesNotContain("btnBuyCar", Do("show"));
    }

    [Fact]
    public void EachUpgradeTakesItsPriceAndRaisesItsOwnLevel()
    {
        P.Coins = 10000;
        Do("click btnUp", "click btnUpSpeed");
        Assert.Equal("Upgrade Success", Text("txtMessage"));
        // Each upgrade shuts the panel (UpdateInfo), so it is opened again before the next.
        foreach (var b in new[] { "Speed", "Brake", "Fuel", "Acc" }) Do("click btnUp", "click btnUp" + b);
        Do("click btnUp");
        // Trace: the first speed upgrade costs 1000 (LV1 to LV2). The loop then pays 2000 for
        // speed again (to LV3), 800 for brake, 800 for fuel and 1000 for acceleration, which
        // leaves 10000 - 5600 = 4400.
        Assert.Equal(10000 - 1000 - 2000 - 800 - 800 - 1000, P.Coins);
        Assert.Equal(P.Coins.ToString(), Text("txtPlayerCoin"));
        // Speed was upgraded twice and the other stats once. The labels show the stored level plus
        // one, as LV1 stands for level 0.
        Assert.Equal(("LV3", "LV2", "LV2", "LV2"), (Text("txtSpeedLevel"), Text("txtBrakeLevel"), Text("txtFuelLevel"), Text("txtAccLevel")));
        // Car 0's speed went from 160 at LV1 to 180 at LV3. The next level offers 190 and costs
        // 4000.
        Assert.Equal(("180", "190", "4000"), (Text("txtSpeed2"), Text("txtNextSpeed"), Text("txtSpeedUpCoins")));
        Assert.Equal(("31", "7", "2000"), (Text("txtNextBrake"), Text("txtFuel"), Text("txtAccUpCoins")));
        // The speed bar fills as speed over 250: 180 / 250 = 0.72.
        Assert.Equal(180 / 250f, GameObject.Find("imgSpeed").GetComponent<Image>().fillAmount);
    }

    [Fact]
    public void SwatchesPreviewClosingDropsItAndApplyKeepsItForAThousand()
    {
        // A swatch only previews the color: the model turns red, but the car's stored color is
        // unchanged until apply.
        Do("click btnColor", "click btnColor1");
        Assert.Equal("Red", Text("txtSelectColor"));
        Assert.Equal(new Color(1, 0, 0), Paint);
        Do("click btnColorClose");
        // Closing hides the swatches and puts the model back to the car's saved white.
        Assert.DoesNotContain("btnColor1", Do("show"));
        Assert.Equal(Color.white, Paint);
        // btnBack inside the color panel drops the preview, just as btnColorClose does.
        Do("click btnColor", "click btnColor9", "click btnBack");
        Assert.Equal(Color.white, Paint);
        // Apply stores swatch 9 (black) on the car and charges 1000, so 5000 becomes 4000.
        Do("click btnColor", "click btnColor9", "click btnApplyColor");
        Assert.Equal("Success", Text("txtMessage"));
        Assert.Equal(new Color(0, 0, 0), Current.Color);
        Assert.Equal("4000", Text("txtPlayerCoin"));
        // Going to another car and back rebuilds the model with the saved color.
        Do("click btnNextCar", "click btnPreCar");
        Assert.Equal(new Color(0, 0, 0), Paint);
        // The color panel won't open for locked car 1; a Locked tip shows instead.
        Do("click btnNextCar", "click btnColor");
        Assert.Equal("Locked", Text("txtMessage"));
        Assert.DoesNotContain("btnColor1", Do("show"));
    }

    [Fact]
    public void SignInOpensWithTheCarPanelPaysTheOpenSlotAndCountsDownTheRest()
    {
        // txtSign1 counts down to the next slot. Its digits are zero-padded (see the 00: check in
        // the later sign-in test), so after one second an ordinal compare finds the text smaller.
        string before = Text("txtSign1");
        Do("wait 1");
        Assert.True(string.CompareOrdinal(Text("txtSign1"), before) < 0);
        // Slot 0 is open at launch. Claiming it sets SignDay to 1 and pays one ticket (2 to 3) but
        // no coins.
        Do("click btnSign0");
        Assert.Equal(1, P.SignDay);
        Assert.Equal("3", Text("txtTickets"));
        Assert.Equal("5000", Text("txtPlayerCoin"));
        // Slot 0 is gone once claimed and slot 1 is still counting down, so neither button is
        // listed.
        string shown = Do("show");
        Assert.DoesNotContain("btnSign0", shown);
        Assert.DoesNotContain("btnSign1", shown);
    }

    [Fact]
    public void BonusSpendsATicketSpinsAndPaysThePrizeUnderTheMarker()
    {
        // Seeding the engine's Random makes the reel stop at the same tile on every run.
        UnityEngine.Random.InitState(3);
        Do("click btnBonus", "click btnBonusStart");
        // Starting a spin spends one of the two tickets and switches the start button off while
        // the reel turns.
        Assert.Equal("1", Text("txtTickets"));
        Assert.Contains("btnBonusStart (off)", Do("show"));
        Do("wait 15");
        // Splitting into lines and trimming '\r' makes only the exact line btnBonusStart match;
        // the line btnBonusStart (off) does not.
        Assert.Contains("btnBonusStart", Do("show").Split('\n').Select(l => l.TrimEnd('\r')));
        var bonus = CarsViewPresenter.Instance.ViewComponent.bonus;
        // The tile that stopped under the marker, within half a tile's width of it.
        int index = Array.FindIndex(bonus.imgBonus, t => Vector3.Distance(bonus.check.transform.position, t.transform.position)
            <= t.rectTransform.sizeDelta.x / 2);
        Assert.NotEqual(-1, index);
        // The prize for each tile index, as (coins, tickets). For example, index 3 pays 5000 coins
        // and leaves 10000 coins and 1 ticket; index 5 pays two tickets and leaves 5000 coins and
        // 3 tickets.
        var prize = new[] { (500, 0), (100, 0), (0, 1), (5000, 0), (1000, 0), (0, 2), (500, 0) }[index];
        Assert.Equal((5000 + prize.Item1, 1 + prize.Item2), (P.Coins, P.Tickets));
        Assert.Equal(P.Coins.ToString(), Text("txtPlayerCoin"));
        Assert.Equal(P.Tickets.ToString(), Text("txtPlayerTickets"));
    }

    [Fact]
    public void FreeCoinsAndFreeTicketArePaidWithATipFromEachScreen()
    {
        // Free coins on the car panel pay 500 (5000 to 5500), and the free ticket pays one (2 to
        // 3). Each shows its own tip.
        Do("click btnGetFree");
        Assert.Equal("Got 500 Coins.", Text("txtMessage"));
        Assert.Equal("5500", Text("txtPlayerCoin"));
        Do("click btnGetFreeTickets");
        Assert.Equal("Got 1 Ticket.", Text("txtMessage"));
        Assert.Equal("3", Text("txtTickets"));
        // The main menu's free-coins button also pays 500: 5500 to 6000.
        Do("click btnBack", "click btnGetFree");
        Assert.Equal(6000, P.Coins);
        // btnPlay then btnNext reaches a third screen, whose free button brings the total to 6500.
        Do("click btnPlay", "click btnNext", "click btnGetFree");
        Assert.Equal("6500", Text("txtPlayerCoin"));
    }

    [Fact]
    public void SettingsToggleSoundAndMirrorsStoreDropdownsAndClose()
    {
        // One click turns sound mute and mirrors on. The dropdowns store the picked index.
        Do("click btnSet", "click btnSound", "click btnMirrors", "pick dropCamera 2", "pick dropControl 1");
        var view = SetViewPresenter.Instance.ViewComponent;
        Assert.True(SetManager.Instance.SoundMute && SoundManager.Instance.musicAudioSource.mute);
        // Each toggle button shows the view's On or Off sprite for its state. Sound shows Off
        // because it is now muted.
        Assert.Same(view.Off, GameObject.Find("btnSound").GetComponent<Image>().sprite);
        Assert.True(SetManager.Instance.UseMirrors);
        Assert.Same(view.On, GameObject.Find("btnMirrors").GetComponent<Image>().sprite);
        Assert.Equal((2, 1), (SetManager.Instance.CameraType, SetManager.Instance.ControlType));
        Do("click SetView/btnClose");
        Assert.DoesNotContain("btnSound", Do("show"));
    }

    [Fact]
    public void TipShowsItsMessageAnimatesThenHides()
    {
        // By 0.5 s the tip has grown to full scale. By 2 s after the click it is gone.
        Do("click btnUp", "click btnUpSpeed", "wait 0.5");
        Assert.Equal("Upgrade Success", Text("txtMessage"));
        Assert.Equal(1f, TipViewPresenter.Instance.ViewComponent.ui.localScale.x);
        Do("wait 1.5");
        Assert.Null(Text("txtMessage"));
    }

    [Fact]
    public void PromotionPanelOpensAtMostThreeTimesWithOneRandomEntry()
    {
        // The panel opens three times, each time naming one of three entries. The fourth call
        // shows nothing.
        for (int i = 0; i < 3; i++)
        {
            PopularizeViewPresenter.Instance.ShowPanel();
            Assert.Contains(Text("txtTgName"), new[] { "Game 1", "Game 2", "Game 3" });
            Do("click PopularizeView/btnClose");
            Assert.Null(Text("txtTgName"));
        }
        PopularizeViewPresenter.Instance.ShowPanel();
        Assert.Null(Text("txtTgName"));
    }

    [Fact]
    public void SpendingWithoutEnoughSaysSoAndChangesNothing()
    {
        // 999 is one coin short of the 1000 that a speed upgrade or a paint costs, and far below
        // car 1's 10000.
        P.Coins = 999;
        Do("click btnUp", "click btnUpSpeed");
        Assert.Equal("NOT Enough Coins", Text("txtMessage"));
        Assert.Equal((999, 0), (P.Coins, Current.SpeedLevel));
        // Applying paint without enough coins keeps the car white and takes nothing.
        Do("click btnColor", "click btnColor1", "click btnApplyColor");
        Assert.Equal((999, Color.white), (P.Coins, Current.Color));
        Do("click btnColorClose", "click btnNextCar", "click btnBuyCar");
        Assert.Equal("NOT Enough Coins", Text("txtMessage"));
        Assert.True(Current.Locked);
        // With no tickets the reel does not start, and the ticket count stays at 0.
        P.Tickets = 0;
        Do("click btnBonus", "click btnBonusStart");
        Assert.False(CarsViewPresenter.Instance.ViewComponent.bonus.isStart);
        Assert.Equal(0, P.Tickets);
    }

    [Fact]
    public void TopUpgradeLevelShowsMaxAndSaysHighestLevel()
    {
        P.Coins = 20000;
        // The fuel upgrades cost 800, 1600, 3200 and 4800, so 20000 - 10400 = 9600.
        for (int i = 0; i < 4; i++) Do("click btnUp", "click btnUpFuel");
        Do("click btnUp");
        // At stored level 4 the label reads LV5 and the price reads MAX. The current and next fuel
        // values both show 10.
        Assert.Equal(("LV5", "MAX", "10", "10"), (Text("txtFuelLevel"), Text("txtFuelUpCoins"), Text("txtFuel2"), Text("txtNextFuel")));
        Assert.Equal(20000 - 800 - 1600 - 3200 - 4800, P.Coins);
        // One more click gives Highest Level and leaves level 4 and 9600 coins.
        Do("click btnUpFuel");
        Assert.Equal("Highest Level", Text("txtMessage"));
        Assert.Equal((4, 9600), (Current.FuelLevel, P.Coins));
    }

    [Fact]
    public void UpgradingALockedCarSaysLocked()
    {
        // Car 1 is locked, so the upgrade is refused and no coins are spent.
        Do("click btnNextCar", "click btnUp", "click btnUpAcc");
        Assert.Equal("Locked", Text("txtMessage"));
        Assert.Equal((5000, 0), (P.Coins, Current.AccLevel));
    }

    [Fact]
    public void CarsWrapAroundBothWays()
    {
        // Previous from car 0 wraps to the last car (id Count - 1, price 40000). Next from there
        // wraps back to car 0 and its model.
        Do("click btnPreCar");
        Assert.Equal(CarManager.Instance.carList.Count - 1, Current.id);
        Assert.Equal("40000", Text("txtCarCoin"));
        Do("click btnNextCar");
        Assert.Equal(0, Current.id);
        Assert.Equal("Vehicle0(Clone)", CarsViewPresenter.Instance.ViewComponent.CurrCarObj.name);
    }

    [Fact]
    public void ALaterSlotOpensADayAfterTheLastClaimAndPaysTicketAndCoins()
    {
        // SignDay 1 marks slot 0 as claimed, so the slot to claim below is slot 1.
        P.SignDay = 1;
        // Writes the last-claim time into the player's fields and clears isShowSign so the sign-in
        // panel opens again. It then goes to the menu and back to rebuild the car panel.
        void ReopenSignedAt(DateTime last)
        {
            (P.Year, P.Month, P.Day, P.Hour, P.Minute, P.Second) = (last.Year, last.Month, last.Day, last.Hour, last.Minute, last.Second);
            GameMgr.Instance.isShowSign = false;
            Do("click btnBack", "click btnPlay");
        }
        // Yesterday at the end of this hour: the slot opens within the hour.
        if (DateTime.Now.Minute == 59 && DateTime.Now.Second > 57) Thread.Sleep(3000);
        // The last claim is set to yesterday at this hour's :59:59, which is less than an hour
        // from a day ago, so the countdown starts with 00:.
        DateTime yesterday = DateTime.Now.AddDays(-1);
        ReopenSignedAt(new DateTime(yesterday.Year, yesterday.Month, yesterday.Day, yesterday.Hour, 59, 59));
        Assert.StartsWith("00:", Text("txtSign1"));
        // A claim made a day and a minute ago opens slot 1, while slot 2 stays closed.
        ReopenSignedAt(DateTime.Now.AddDays(-1).AddMinutes(-1));
        string shown = Do("show");
        Assert.Contains("btnSign1", shown);
        Assert.DoesNotContain("btnSign2", shown);
        Do("click btnSign1");
        // Slot 1 pays 2000 coins and one ticket: 5000 becomes 7000, two tickets become 3, and
        // SignDay becomes 2.
        Assert.Equal((2, 7000, 3), (P.SignDay, P.Coins, P.Tickets));
        Assert.Equal("7000", Text("txtPlayerCoin"));
        Assert.DoesNotContain("btnSign2", Do("show"));
    }
}
