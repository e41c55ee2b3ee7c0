/*
 * Drives the car-selection screen. It reacts to view events by switching screens, cycling through
 * cars, buying and upgrading the selected car, previewing and paying for paint colors, starting
 * the bonus game and granting daily sign-in rewards. Car state lives in
 * CarManager.Instance.currentCar, and the player's coins, tickets and sign-in stamp live in
 * PlayerManager.Instance.player; the presenter changes them and then pushes the new values to its
 * CarsView. ShowPanel has to run first, because it calls ShowCar, which caches the PlayShare whose
 * body material the color preview and reset repaint. Tip messages report each refused or
 * successful action.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class CarsViewPresenter : ViewPresenterMono<CarsViewPresenter, CarsView>
{
    /// <summary>
    /// Component of the car object now on display, fetched again by ShowCar after each car switch;
    /// it is null until ShowCar first runs, so ChangeColor and ShowCarColor depend on that earlier
    /// call.
    /// </summary>
    PlayShare playShare;
    public int carid;

    public override void ShowPanel()
    {
        base.ShowPanel();
        GameMgr.Instance.GameState = GameState.CARSSELECT;
        ShowCurrCar();
        UpdateCoin();
        UpdateTickets();
        ViewComponent.ShowPlayerLevel(PlayerManager.Instance.player.CurLevel, PlayerManager.Instance.player.CurrentExp, PlayerManager.Instance.player.needExp);
        // BGM is started only when the music source has no clip yet, so coming back to this screen
        // does not restart a clip already assigned.
        if (SoundManager.Instance != null && SoundManager.Instance.musicAudioSource.clip == null)
        {
            SoundManager.Instance.PlayBGM(MusicName.BGMName0);
            SoundManager.Instance.BGMVolume = 1f;
        }
        GameMgr.Instance.menuBack = true;
        // ShowSign sets isShowSign, so the daily sign-in panel opens only on the first ShowPanel
        // while GameMgr keeps that flag true.
        if(!GameMgr.Instance.isShowSign)
            ShowSign();
    }

    public override void HidePanel()
    {
        base.HidePanel();
        // Closing this screen also closes the settings panel that the Set event may have opened.
        SetViewPresenter.Instance.HidePanel();
    }

    /// <summary>
    /// o carries the event payload: an int day for Sign, a ColorArgs for ChangeColor and an int
    /// stat index for Upgrade. Unboxing a null or a value of another type here throws instead of
    /// being ignored.
    /// </summary>
    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Sign:
                int day = (int)o;
                GetSignAward(day);
                break;

            case ViewEvent.Back:
                HidePanel();
                MenuViewPresenter.Instance.ShowPanel();
                break;
            case ViewEvent.Next:
                HidePanel();
                MapViewPresenter.Instance.ShowPanel();
                MapViewPresenter.Instance.ShowSelectByCar();
                MapViewPresenter.Instance.ShowSelectByMode();
        
                break;

            case ViewEvent.Rate:
                GameManager.RateGame();
                break;
            case ViewEvent.Share:
                GameManager.ShareOther();
                break;
            case ViewEvent.Rank:
                GameManager.ShowLeaderboardsRequested(PlayerManager.Instance.MapLevel,1);
                break;
            case ViewEvent.Level:
                GameManager.ShowAchievementsRequested(PlayerManager.Instance.MapLevel);
                break;
            case ViewEvent.Set:
                SetViewPresenter.Instance.ShowSetting();
                break;

            // FreeCoins and FreeTickets make the same call and differ only in the isGetCoins value
            // set just before it.
            case ViewEvent.FreeCoins:
                GameMgr.Instance.isGetCoins = true;
                GameManager.GetFreeCoint();
                break;
            case ViewEvent.FreeTickets:
                GameMgr.Instance.isGetCoins = false;
                GameManager.GetFreeCoint();
                break;
            case ViewEvent.PreCar:
                ShowPreCar();
                break;
            case ViewEvent.NextCar:
                ShowNextCar();
                break;
            case ViewEvent.BuyCar:
                BuyCar();
                break;
            case ViewEvent.ShowColor:
                ShowColorPanel();
                break;
            case ViewEvent.ChangeColor:
                // ChangeColor only previews: it paints the material and sets currentColor, but the
                // car's saved Color stays unchanged until ApplyColor succeeds.
                ColorArgs colorArgs = (ColorArgs)o;
                playShare.bodyMaterial.SetColor("_DiffuseColor", colorArgs.color);
                ViewComponent.txtSelectColor.text = colorArgs.colorName;
                CarManager.Instance.currentColor = colorArgs.color;
                break;
            // Resetting repaints the saved Color, which discards any unapplied preview.
            case ViewEvent.ColorRest:
                ShowCarColor();
                break;
            case ViewEvent.ApplyColor:
                ApplyColor();
                break;
            case ViewEvent.Upgrade:
                Upgrade((int)o);
                break;
            case ViewEvent.Bonus:
                BonusStart();
                break;

        }
        // Runs after every event, including values with no case, so each button press plays the
        // click.
        SoundManager.Instance.PlayAudio(MusicName.click);
    }
    public void ShowCurrCar()
    {
        ShowCar(CarManager.Instance.currentCar.id, CarManager.Instance.currentCar);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.Color;
    }

    void ShowNextCar()
    {
        // Arguments are evaluated left to right, so GetNextCar runs before currentCar is read for
        // the info panel and for the color copy below.
        ShowCar(CarManager.Instance.GetNextCar().id, CarManager.Instance.currentCar);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.Color;
    }
    void ShowPreCar()
    {
        ShowCar(CarManager.Instance.GetPreCar().id, CarManager.Instance.currentCar);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.Color;
    }
    /// <summary>
    /// Order matters: the view must show the car before its PlayShare can be fetched, and
    /// ShowCarColor needs that fresh playShare.
    /// </summary>
    void ShowCar(int id, Car carInfo)
    {
        ViewComponent.ShowCar(id);
        playShare = ViewComponent.CurrCarObj.GetComponent<PlayShare>();
        ShowCarColor();
        ViewComponent.UpdateInfo(carInfo);
    }

    /// <summary>
    /// Repaints the displayed car with its saved Color and resets currentColor to match, so a
    /// preview that was never applied is dropped.
    /// </summary>
    public void ShowCarColor()
    {
        playShare.bodyMaterial.SetColor("_DiffuseColor", CarManager.Instance.currentCar.Color);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.Color;
    }
    public void UpdateCoin()
    {
        ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.Coins);
    }
    public void UpdateTickets()
    {
        ViewComponent.UpdatePlayerTickets(PlayerManager.Instance.player.Tickets);
    }
    void BuyCar()
    {
        // The strict less-than lets an exact balance buy: 3000 coins against a price of 3000
        // leaves 0.
        if (PlayerManager.Instance.player.Coins < CarManager.Instance.currentCar.price)
        {
            TipViewPresenter.Instance.UpdateTipMessage("NOT Enough Coins");
            return;
        }
        // The car is unlocked and then the price is deducted, both within this one call after the
        // single balance check.
        CarManager.Instance.currentCar.Locked = false;
        ViewComponent.Lock = CarManager.Instance.currentCar.Locked;
        PlayerManager.Instance.player.Coins -= CarManager.Instance.currentCar.price;
        UpdateCoin();
        TipViewPresenter.Instance.UpdateTipMessage("Unlock Success");
    }
    void ShowColorPanel()
    {
        // Locked cars get a tip instead of the paint panel.
        if (CarManager.Instance.currentCar.Locked)
        {
            TipViewPresenter.Instance.UpdateTipMessage("Locked");
            return;
        }
        ViewComponent.OnBtnShowColor();
    }
    /// <summary>
    /// Index 0 is speed, 1 brake, 2 fuel and 3 acceleration; any other value changes nothing,
    /// though Execute still plays the click.
    /// </summary>
    void Upgrade(int i)
    {
        switch (i)
        {
            case 0:
                UpSpeed();
                break;
            case 1:
                UpBrake();
                break;
            case 2:
                UpFuel();
                break;
            case 3:
                UpAcc();
                break;
        }
    }
    /// <summary>
    /// The checks run in the order locked, maxed, affordable, so a locked car never reaches the
    /// coin check. The cap is the length of GameData.carSpeed for this car id, and the price is
    /// GameData.maxspeed indexed by the current level: with 5 entries in carSpeed[id], levels 0 to
    /// 4 are bought at maxspeed[0] to maxspeed[4], and at level 5 the player sees Highest Level.
    /// </summary>
    void UpSpeed()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            TipViewPresenter.Instance.UpdateTipMessage("Locked");
            return;
        }
        if (CarManager.Instance.currentCar.SpeedLevel == GameData.carSpeed[CarManager.Instance.currentCar.id].Length)
        {
            TipViewPresenter.Instance.UpdateTipMessage("Highest Level");
            return;
        }
        // A true result from GetCoins counts as payment made; the level rises only in this branch,
        // and the view then shows the new stats and balance.
        if (PlayerManager.Instance.GetCoins(GameData.maxspeed[CarManager.Instance.currentCar.SpeedLevel]))
        {
            CarManager.Instance.currentCar.SpeedLevel++;
            ViewComponent.UpdateInfo(CarManager.Instance.currentCar);
            ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.Coins);
            TipViewPresenter.Instance.UpdateTipMessage("Upgrade Success");
            return;
        }
        TipViewPresenter.Instance.UpdateTipMessage("NOT Enough Coins");
    }
    /// <summary>
    /// Same steps as UpSpeed, capped by GameData.carBrake and priced by GameData.brake.
    /// </summary>
    void UpBrake()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            TipViewPresenter.Instance.UpdateTipMessage("Locked");
            return;
        }
        if (CarManager.Instance.currentCar.BrakeLevel == GameData.carBrake[CarManager.Instance.currentCar.id].Length)
        {
            TipViewPresenter.Instance.UpdateTipMessage("Highest Level");
            return;
        }
        if (PlayerManager.Instance.GetCoins(GameData.brake[CarManager.Instance.currentCar.BrakeLevel]))
        {
            CarManager.Instance.currentCar.BrakeLevel++;
            ViewComponent.UpdateInfo(CarManager.Instance.currentCar);
            ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.Coins);
            TipViewPresenter.Instance.UpdateTipMessage("Upgrade Success");
            return;
        }
        TipViewPresenter.Instance.UpdateTipMessage("NOT Enough Coins");
    }
    /// <summary>
    /// Same steps as UpSpeed, capped by GameData.carFuel and priced by GameData.fuel.
    /// </summary>
    void UpFuel()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            TipViewPresenter.Instance.UpdateTipMessage("Locked");
            return;
        }
        if (CarManager.Instance.currentCar.FuelLevel == GameData.carFuel[CarManager.Instance.currentCar.id].Length)
        {
            TipViewPresenter.Instance.UpdateTipMessage("Highest Level");
            return;
        }
        if (PlayerManager.Instance.GetCoins(GameData.fuel[CarManager.Instance.currentCar.FuelLevel]))
        {
            CarManager.Instance.currentCar.FuelLevel++;
            ViewComponent.UpdateInfo(CarManager.Instance.currentCar);
            ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.Coins);
            TipViewPresenter.Instance.UpdateTipMessage("Upgrade Success");
            return;
        }
        TipViewPresenter.Instance.UpdateTipMessage("NOT Enough Coins");
    }
    /// <summary>
    /// Same steps as UpSpeed, capped by GameData.carAcc and priced by GameData.acc.
    /// </summary>
    void UpAcc()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            TipViewPresenter.Instance.UpdateTipMessage("Locked");
            return;
        }
        if (CarManager.Instance.currentCar.AccLevel == GameData.carAcc[CarManager.Instance.currentCar.id].Length)
        {
            TipViewPresenter.Instance.UpdateTipMessage("Highest Level");
            return;
        }
        if (PlayerManager.Instance.GetCoins(GameData.acc[CarManager.Instance.currentCar.AccLevel]))
        {
            CarManager.Instance.currentCar.AccLevel++;
            ViewComponent.UpdateInfo(CarManager.Instance.currentCar);
            ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.Coins);
            TipViewPresenter.Instance.UpdateTipMessage("Upgrade Success");
            return;
        }
        TipViewPresenter.Instance.UpdateTipMessage("NOT Enough Coins");
    }
    /// <summary>
    /// Painting costs a flat 1000 coins whatever the car. On success the previewed currentColor
    /// becomes the car's saved Color, and OnBtnShowColor, the call that opened the panel, is made
    /// again. On failure the preview stays on the model until a reset or a car switch.
    /// </summary>
    public void ApplyColor()
    {
        if (PlayerManager.Instance.GetCoins(1000))
        {
            UpdateCoin();
            CarManager.Instance.currentCar.Color = CarManager.Instance.currentColor;
            TipViewPresenter.Instance.UpdateTipMessage("Success");
            ViewComponent.OnBtnShowColor();
            return;
        }
        TipViewPresenter.Instance.UpdateTipMessage("NOT Enough Coins");
    }
    public void BonusStart()
    {
        // IsOK is checked before GetTickets, so no ticket is spent when the bonus game cannot
        // start.
        if (ViewComponent.bonus.IsOK) 
        {
            if(PlayerManager.Instance.GetTickets(1))
            {
                Debug.Log(0);
                ViewComponent.bonus.StartBonusGame();
                UpdateTickets();
            }
        }
    }

    public void BonusBack()
    {
        if (PlayerManager.Instance.GetTickets(1))
        {
            if (ViewComponent.bonus.IsOK)
            {
                
                
            }
        }
    }

    //签到相关
    public void UpdateSignTime(){
        // Stores the local time field by field as the last sign-in stamp, which CheckTime and
        // ShowSign read back.
        DateTime currTime = DateTime.Now;
        PlayerManager.Instance.player.Year = currTime.Year;
        PlayerManager.Instance.player.Month = currTime.Month;
        PlayerManager.Instance.player.Day = currTime.Day;
        PlayerManager.Instance.player.Hour = currTime.Hour;
        PlayerManager.Instance.player.Minute = currTime.Minute;
        PlayerManager.Instance.player.Second = currTime.Second;
    }

    //收集奖励
    public void GetSignAward(int day){
        // Counting the sign-in and stamping the time come before the view refresh, so the
        // CheckTime result passed here is false, since the stored day now equals today's. day
        // picks the reward, from 0 (one ticket) to 6 (10000 coins); any other value still counts
        // the sign-in but grants nothing.
        PlayerManager.Instance.player.SignDay ++;
        UpdateSignTime();
        ViewComponent.ShowSign(PlayerManager.Instance.player.SignDay,CheckTime(),DateTime.Now);
        switch (day)
        {
            case 0:
            PlayerManager.Instance.AddTickets(1);
            break;
            case 1:
            PlayerManager.Instance.AddTickets(1);
            PlayerManager.Instance.AddCoins(2000);
            CarsViewPresenter.Instance.UpdateCoin();
            break;
            case 2:
            PlayerManager.Instance.AddTickets(1);
            PlayerManager.Instance.AddCoins(5000);
            CarsViewPresenter.Instance.UpdateCoin();
            break;
            case 3:
            PlayerManager.Instance.AddTickets(2);
            PlayerManager.Instance.AddCoins(7000);
            CarsViewPresenter.Instance.UpdateCoin();
            break;
            case 4:
            PlayerManager.Instance.AddCoins(2000);
            CarsViewPresenter.Instance.UpdateCoin();
            break;
            case 5:
            PlayerManager.Instance.AddCoins(5000);
            CarsViewPresenter.Instance.UpdateCoin();
            break;
            case 6:
            PlayerManager.Instance.AddCoins(10000);
            CarsViewPresenter.Instance.UpdateCoin();
            break;
        }
        // These refreshes run for every case, including day 0, which only adds a ticket.
        UpdateTickets();
        UpdateCoin();
    }

    //显示每日签到奖励
    public void ShowSign(){
        // Setting the flag first keeps ShowPanel from opening the sign panel again.
        GameMgr.Instance.isShowSign = true;
        // Rebuilds the last sign-in stamp saved by UpdateSignTime from the player's separate
        // fields.
        DateTime oldTime = new DateTime(PlayerManager.Instance.player.Year,PlayerManager.Instance.player.Month,PlayerManager.Instance.player.Day,PlayerManager.Instance.player.Hour,PlayerManager.Instance.player.Minute,PlayerManager.Instance.player.Second);
        ViewComponent.ShowSign(PlayerManager.Instance.player.SignDay,CheckTime(),oldTime);
        // The view's UpdateSignTime coroutine runs hosted on this presenter, and only while fewer
        // than 5 sign-ins are recorded.
        if(PlayerManager.Instance.player.SignDay < 5)
            base.StartCoroutine(ViewComponent.UpdateSignTime());
    }

    /// <summary>
    /// Decides whether a new sign-in is due by comparing now with the stored stamp one field at a
    /// time. A greater year or month returns true at once with no hour check: a stamp of 31 Jan
    /// 23:00 and a current time of 1 Feb 00:10 gives true. A greater day number falls through to
    /// the hour test below, and an equal or smaller day number gives false.
    /// </summary>
    public bool CheckTime(){
        DateTime currTime = DateTime.Now;
        if(currTime.Year > PlayerManager.Instance.player.Year){
            return true;
        }
        else if(currTime.Month > PlayerManager.Instance.player.Month){
            return true;
        }
        else if(currTime.Day > PlayerManager.Instance.player.Day){
            // remainHour is what was left of the sign day and LastHour the hours of today, so the sum
            // passes 24 once a full day has gone by; at exactly 24 the minute, then second, decide.
            // Example: stored 10:30:15, now 11:29:00 on the next day gives true; 10:29:00 gives false.
            int remainHour = 24 - PlayerManager.Instance.player.Hour;
            int LastHour = currTime.Hour;
            if(remainHour + LastHour > 24){
                return true;
            }
            else if(remainHour + LastHour == 24){
                if(currTime.Minute > PlayerManager.Instance.player.Minute){
                    return true;
                }else if(currTime.Minute == PlayerManager.Instance.player.Minute){
                    if(currTime.Second > PlayerManager.Instance.player.Second){
                        return true;
                    }
                }
            }
            return false;
        }
        return false;
    }
}
