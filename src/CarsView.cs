/*
 * Drives the car-selection screen. It turns button clicks into ViewEvent messages by matching each
 * clicked GameObject's name, shows a preview model of the chosen car under CarPos, and fills the
 * stat, upgrade-cost and level widgets from a Car. It also opens and closes the upgrade, colour,
 * bonus and daily sign-in panels, most of which hide or show CarPos so the 3D car does not overlap
 * them. CalculateTime sets the shared countdown fields dayNum, h, m and s, and the UpdateSignTime
 * coroutine then counts them down once per second, so those fields must be set before the
 * coroutine runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CarsView : ViewMono {
    /// <summary>
    /// These names are used as switch labels against btn.name in HandleButton and as keys into
    /// ButtonDict, so each must equal the name of its scene object exactly.
    /// </summary>
    public const string btnBack         = "btnBack"     ;
    public const string btnNext         = "btnNext"     ;
    public const string btnNextCar      = "btnNextCar"  ;
    public const string btnPreCar       = "btnPreCar"   ;
    public const string btnBuyCar       = "btnBuyCar"   ;

    public const string btnGetFree      = "btnGetFree"  ;
    public const string btnColorClose   = "btnColorClose";

    public const string btnUpSpeed      = "btnUpSpeed"  ;
    public const string btnUpBrake      = "btnUpBrake"  ;
    public const string btnUpFuel       = "btnUpFuel"   ;
    public const string btnUpAcc        = "btnUpAcc"    ;
    public const string btnColor        = "btnColor"    ;
    public const string btnUp           = "btnUp"       ;
    public const string btnShare        = "btnShare"    ;
    public const string btnRank         = "btnRank"     ;
    public const string btnLevel        = "btnLevel"    ;
    public const string btnSet          = "btnSet"      ;

    public const string btnBonus        = "btnBonus"      ;
    public const string btnBonusStart   = "btnBonusStart"   ;
    public const string btnBonusClose   = "btnBonusClose"   ; 

    public const string btnColor1       = "btnColor1";
    public const string btnColor2       = "btnColor2";
    public const string btnColor3       = "btnColor3";
    public const string btnColor4       = "btnColor4";
    public const string btnColor5       = "btnColor5";
    public const string btnColor6       = "btnColor6";
    public const string btnColor7       = "btnColor7";
    public const string btnColor8       = "btnColor8";
    public const string btnColor9       = "btnColor9";
    public const string btnColor10      = "btnColor10";
	public const string btnApplyColor   = "btnApplyColor";
    public const string btnRate         = "btnRate";

    public const string btnGetFreeTickets = "btnGetFreeTickets";

    /// <summary>
    /// Prefix only: an index is appended to it ("btnSign" + 2 gives "btnSign2") to reach the
    /// sign-in button for a given day.
    /// </summary>
    string btnSign      = "btnSign";
    string txtPlayerCoin = "txtPlayerCoin"  ;
    string txtPlayerTickets = "txtPlayerTickets"  ;
    string txtTickets   = "txtTickets"  ;
    string txtCarCoin   = "txtCarCoin"  ;
    string txtSpeed     = "txtSpeed"    ;
    string txtAcc       = "txtAcc"      ;
    string txtBrake     = "txtBrake"    ;
    string txtFuel      = "txtFuel"     ;
    string txtSpeed2    = "txtSpeed2"   ;
    string txtAcc2      = "txtAcc2"     ;
    string txtBrake2    = "txtBrake2"   ;
    string txtFuel2     = "txtFuel2"    ;

    string txtNextSpeed = "txtNextSpeed";
    string txtNextAcc   = "txtNextAcc";
    string txtNextBrake = "txtNextBrake";
    string txtNextFuel  = "txtNextFuel";

    string txtSpeedUpCoins = "txtSpeedUpCoins";
    string txtBrakeUpCoins = "txtBrakeUpCoins";
    string txtFuelUpCoins  = "txtFuelUpCoins";
    string txtAccUpCoins   = "txtAccUpCoins";

    string txtLevel     = "txtLevel";
    string txtAccLevel  = "txtAccLevel";
    string txtFuelLevel = "txtFuelLevel";
    string txtBrakeLevel= "txtBrakeLevel";
    string txtSpeedLevel= "txtSpeedLevel";
 
    string imgSpeed     = "imgSpeed"    ;
    string imgBrake     = "imgBrake"    ;
    string imgFuel      = "imgFuel"     ;
    string imgAcc       = "imgAcc"      ;
    string imgSpeed2    = "imgSpeed2"   ;
    string imgBrake2    = "imgBrake2"   ;
    string imgFuel2     = "imgFuel2"    ;
    string imgAcc2      = "imgAcc2"     ;
    string imgSign      = "imgSign"     ;
    string imgBonus     = "imgBonus"    ;
    string imgColor     = "imgColor"    ;
    string imgLevel     = "imgLevel"    ;
    string imgUpContainer= "imgUpContainer";
    string imgBuyColorContainer = "imgBuyColorContainer";


    /// <summary>
    /// Shown in place of an upgrade price when that price is 0.
    /// </summary>
    string MAX          = "MAX";

    [HideInInspector]
    public Text txtSelectColor;

    [SerializeField]
    private Transform CarPos;
    public Bonus bonus;
    /// <summary>
    /// Set by ShowCar and cleared by DestroyCar, so it holds at most one preview instance at a
    /// time.
    /// </summary>
    [HideInInspector]
    public GameObject CurrCarObj;

    /// <summary>
    /// base.Awake runs before the inherited TextDict is read, and a CarsViewPresenter is then
    /// attached to this same GameObject.
    /// </summary>
    protected override void Awake(){
        base.Awake();

        txtSelectColor = TextDict["txtSelectColor"];
        gameObject.AddComponent<CarsViewPresenter>();

    }
    /// <summary>
    /// Write-only: assigning it shows or hides the objLock overlay, and UpdateInfo sets it from
    /// car.Locked.
    /// </summary>
    public bool Lock{
        set{
            objLock.SetActive(value);
        }
    }
    [SerializeField]
    private GameObject objLock;
    /// <summary>
    /// The base class gets the first chance at each click, and when it returns true the switch is
    /// skipped. This method returns true for every button, including names that match no case.
    /// </summary>
    protected override bool HandleButton(GameObject btn){
        if(base.HandleButton(btn)){ return true; }
            switch (btn.name)
            {
                // Back closes the innermost open layer first: the bonus panel (restoring CarPos),
                // then the colour panel (after sending ColorRest so the preview colour can be
                // reset), and only when neither is open is Back sent.
                case btnBack        : 
                    {
                        if(ImgDict[imgBonus].gameObject.activeSelf){
                            ImgDict[imgBonus].gameObject.SetActive(false);
                            CarPos.gameObject.SetActive(true);
                        }
                        else if(ImgDict[imgColor].gameObject.activeSelf){ 
                            OnSendMessage(ViewEvent.ColorRest); 
                            OnBtnShowColor();
                        }
                        else { OnSendMessage(ViewEvent.Back); }
                    }
                    break;
               case btnNext        : OnSendMessage(ViewEvent.Next  ); break;
               case btnNextCar     : OnSendMessage(ViewEvent.NextCar);break;
               case btnPreCar      : OnSendMessage(ViewEvent.PreCar);break;
               case btnBuyCar      : OnSendMessage(ViewEvent.BuyCar);break;
               case btnGetFree     : OnSendMessage(ViewEvent.FreeCoins);break;
               case btnGetFreeTickets: OnSendMessage(ViewEvent.FreeTickets); break;
               case btnColorClose  : OnSendMessage(ViewEvent.ColorRest); OnBtnShowColor(); break;

               // The upgrade index sent with each stat is 0 for speed, 1 for brake, 2 for fuel and
               // 3 for acceleration.
               case btnUpSpeed     : OnSendMessage(ViewEvent.Upgrade,0 )    ;break;
               case btnUpBrake     : OnSendMessage(ViewEvent.Upgrade, 1)    ;break;
               case btnUpFuel      : OnSendMessage(ViewEvent.Upgrade, 2)    ;break;
               case btnUpAcc       : OnSendMessage(ViewEvent.Upgrade, 3)    ;break;
               // The upgrade container is hidden before the colour panel is requested so the two
               // panels are not shown together.
               case btnColor       : 
                                     ImgDict[imgUpContainer].gameObject.SetActive(false);
                                     OnSendMessage(ViewEvent.ShowColor)     ;break;
               case btnUp          : OnBtnShowUp()                         ;break;
               // Each swatch opens the buy container and sends the swatch Image's own colour with
               // a display name, so changing a swatch's tint in the scene changes the colour that
               // is sent.
               case btnColor1      :
                ImgDict[imgBuyColorContainer].gameObject.SetActive(true);
                                     OnSendMessage(ViewEvent.ChangeColor, new ColorArgs(ButtonDict[btnColor1].GetComponent<Image>().color, "Red"    ));      break;
               case btnColor2      : 
                ImgDict[imgBuyColorContainer].gameObject.SetActive(true);
                OnSendMessage(ViewEvent.ChangeColor, new ColorArgs(ButtonDict[btnColor2].GetComponent<Image>().color, "Purple" ));      break;
               case btnColor3      :
                ImgDict[imgBuyColorContainer].gameObject.SetActive(true);
                                     OnSendMessage(ViewEvent.ChangeColor, new ColorArgs(ButtonDict[btnColor3].GetComponent<Image>().color, "Pink"   ));      break;
               case btnColor4      :
                ImgDict[imgBuyColorContainer].gameObject.SetActive(true);
                                     OnSendMessage(ViewEvent.ChangeColor, new ColorArgs(ButtonDict[btnColor4].GetComponent<Image>().color, "Deep Blue"   ));      break;
               case btnColor5      : 
                ImgDict[imgBuyColorContainer].gameObject.SetActive(true);
                                     OnSendMessage(ViewEvent.ChangeColor, new ColorArgs(ButtonDict[btnColor5].GetComponent<Image>().color, "White"   ));      break;
               case btnColor6      : 
                ImgDict[imgBuyColorContainer].gameObject.SetActive(true);
                                     OnSendMessage(ViewEvent.ChangeColor, new ColorArgs(ButtonDict[btnColor6].GetComponent<Image>().color, "Green"   ));      break;
               case btnColor7      : 
                ImgDict[imgBuyColorContainer].gameObject.SetActive(true);
                                     OnSendMessage(ViewEvent.ChangeColor, new ColorArgs(ButtonDict[btnColor7].GetComponent<Image>().color, "Prown"  ));      break;
               case btnColor8      : 
                ImgDict[imgBuyColorContainer].gameObject.SetActive(true);
                                     OnSendMessage(ViewEvent.ChangeColor, new ColorArgs(ButtonDict[btnColor8].GetComponent<Image>().color, "Yellow" ));      break;
               case btnColor9      : 
                ImgDict[imgBuyColorContainer].gameObject.SetActive(true);
                                     OnSendMessage(ViewEvent.ChangeColor, new ColorArgs(ButtonDict[btnColor9].GetComponent<Image>().color, "Black"  ));      break;
               case btnColor10     : 
                ImgDict[imgBuyColorContainer].gameObject.SetActive(true);
                                     OnSendMessage(ViewEvent.ChangeColor, new ColorArgs(ButtonDict[btnColor10].GetComponent<Image>().color, "Sky Blue"  ));       break;
               case btnApplyColor  : OnSendMessage(ViewEvent.ApplyColor);                  break;
                case btnRate        : OnSendMessage(ViewEvent.Rate);                        break;
                case btnShare       : OnSendMessage(ViewEvent.Share)    ;                   break;
                case btnRank        : OnSendMessage(ViewEvent.Rank)     ;                   break;
                case btnLevel       : OnSendMessage(ViewEvent.Level)    ;                   break;
                // Only the SetActive call is under the if; the Set message is sent whether or not
                // the upgrade container was open.
                case btnSet         :
                                      if(ImgDict[imgUpContainer].gameObject.activeSelf)
                                        ImgDict[imgUpContainer].gameObject.SetActive(false);
                                        OnSendMessage(ViewEvent.Set)      ;                   break;
                case "btnGame1"     : OnSendMessage(ViewEvent.Game1)    ;                   break;
                case "btnGame2"     : OnSendMessage(ViewEvent.Game2)    ;                   break;
                // Day 0 sends its Sign message before OnBtnSign closes the panel, while days 1 to
                // 4 close the panel first and then send.
                case "btnSign0"     : OnSendMessage(ViewEvent.Sign  ,0);OnBtnSign();        break;
                case "btnSign1"     : OnBtnSign();OnSendMessage(ViewEvent.Sign  ,1)     ;   break;
                case "btnSign2"     : OnBtnSign();OnSendMessage(ViewEvent.Sign  ,2)     ;   break;
                case "btnSign3"     : OnBtnSign();OnSendMessage(ViewEvent.Sign  ,3)     ;   break;
                case "btnSign4"     : OnBtnSign();OnSendMessage(ViewEvent.Sign  ,4)     ;   break;
                case "btnSignClose" : OnBtnSign()                       ;                   break;

                case btnBonus       : ShowBonus(true);                                        break;
                case "btnBonusBack"   : ShowBonus(false);                                    break;
                case btnBonusStart  : OnSendMessage(ViewEvent.Bonus )                   ;     break;
                // Same as the first branch of btnBack: it does nothing unless the bonus panel is
                // open.
                case btnBonusClose  : 
                                    {
                                  if(ImgDict[imgBonus].gameObject.activeSelf){
                                            ImgDict[imgBonus].gameObject.SetActive(false);
                                            CarPos.gameObject.SetActive(true);
                                        }
                                            
                                    }
                                                                break;
            }
        return true;
    }

    /// <summary>
    /// The bar fill is the ratio of current to needed experience, e.g. 30 of 120 gives 0.25.
    /// </summary>
    public void ShowPlayerLevel(int level, float currentExp, float currentNeedExp){
        TextDict[txtLevel].text = level.ToString();
        ImgDict[imgLevel].fillAmount = currentExp / currentNeedExp;
    }
    public void UpdatePlayerCoin(int coin){
        TextDict[txtPlayerCoin].text = coin.ToString();
    }

     /// <summary>
     /// The same count is written to two labels, one per place where tickets are shown.
     /// </summary>
     public void UpdatePlayerTickets(int tickets){
        TextDict[txtTickets].text = tickets.ToString();
        TextDict[txtPlayerTickets].text = tickets.ToString();
    }

    /// <summary>
    /// The previous preview is destroyed before a new one is created from
    /// GameContext.gameContext.prefabs[id]. The prefab needs an AudioListener and a Rigidbody,
    /// because GetComponent returns null otherwise and the next line throws.
    /// </summary>
    public void ShowCar(int id){ 
        DestroyCar();
        CurrCarObj = Instantiate(GameContext.gameContext.prefabs[id].gameObject);
        // The listener is disabled so the preview does not add a second active AudioListener to
        // the scene, and the kinematic body stops physics from moving the car.
        CurrCarObj.GetComponent<AudioListener>().enabled = false;
        CurrCarObj.GetComponent<Rigidbody>().isKinematic = true;
        // Passing false keeps local values, so the next two lines can centre the car on CarPos at
        // unit scale whatever CarPos's own transform is.
        CurrCarObj.transform.SetParent(CarPos,false);
        CurrCarObj.transform.localScale = Vector3.one;
        CurrCarObj.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// ActiveDown and DisActiveDown change CarPos only when its state differs from the one wanted.
    /// </summary>
    public void ActiveDown() {
        if(!CarPos.gameObject.activeSelf)
            CarPos.gameObject.SetActive(true);
    }

    public void DisActiveDown() {
        if(CarPos.gameObject.activeSelf)
            CarPos.gameObject.SetActive(false);
    }

    /// <summary>
    /// Writes the same stats to two sets of labels and bars, with the next-level values beside
    /// them.
    /// </summary>
    public void UpdateInfo(Car car){
        TextDict[txtCarCoin].text  = car.price.ToString();
        TextDict[txtSpeed].text    = car.MaxSpeed.ToString();
        TextDict[txtFuel].text     = car.Fuel.ToString();
        TextDict[txtBrake].text    = car.Brake.ToString();
        TextDict[txtAcc].text      = car.Acc.ToString();
        TextDict[txtSpeed2].text    = car.MaxSpeed.ToString();
        TextDict[txtFuel2].text     = car.Fuel.ToString();
        TextDict[txtBrake2].text    = car.Brake.ToString();
        TextDict[txtAcc2].text      = car.Acc.ToString();
        TextDict[txtNextSpeed].text = car.NextMaxSpeed.ToString();
        TextDict[txtNextFuel].text  = car.NextFuel.ToString();
        TextDict[txtNextBrake].text = car.NextBrake.ToString();
        TextDict[txtNextAcc].text   = car.NextAcc.ToString();
        // Levels are stored from 0 and shown from 1, so a SpeedLevel of 0 reads "LV1".
        TextDict[txtSpeedLevel].text = "LV" + (car.SpeedLevel + 1);
        TextDict[txtBrakeLevel].text = "LV" + (car.BrakeLevel + 1);
        TextDict[txtFuelLevel].text  = "LV" + (car.FuelLevel + 1);
        TextDict[txtAccLevel].text   = "LV" + (car.AccLevel + 1);


        // A next-upgrade cost of 0 stands for the top level and is shown as MAX.
        TextDict[txtSpeedUpCoins].text = car.NextSpeedCoins !=0 ?  car.NextSpeedCoins.ToString() : MAX;
        TextDict[txtBrakeUpCoins].text = car.NextBrakeCoins !=0 ?  car.NextBrakeCoins.ToString() : MAX;
        TextDict[txtFuelUpCoins].text  = car.NextFuelCoins  !=0 ?  car.NextFuelCoins.ToString()  : MAX;
        TextDict[txtAccUpCoins].text   = car.NextAccCoins   !=0 ?  car.NextAccCoins.ToString()   : MAX;


        // Bars are scaled against fixed maxima, e.g. MaxSpeed 125 gives 125 / 250 = 0.5 and Fuel 5
        // gives 5 / 20 = 0.25. The float divisor makes each division a float division.
        ImgDict[imgSpeed].fillAmount    = car.MaxSpeed /250f ;
        ImgDict[imgBrake].fillAmount    = car.Brake / 50f    ;
        ImgDict[imgFuel].fillAmount     = car.Fuel  / 20f    ;
        ImgDict[imgAcc].fillAmount      = car.Acc   / 20f    ;
        ImgDict[imgSpeed2].fillAmount    = car.MaxSpeed /250f ;
        ImgDict[imgBrake2].fillAmount    = car.Brake / 50f    ;
        ImgDict[imgFuel2].fillAmount     = car.Fuel  / 20f    ;
        ImgDict[imgAcc2].fillAmount      = car.Acc   / 20f    ;

        // Showing a car also closes the upgrade and colour panels and restores the bottom bar, so
        // sub-panels from the previous car do not stay open.
        ImgDict[imgUpContainer].gameObject.SetActive(false);
        ImgDict[imgColor].gameObject.SetActive(false);
        ImgDict["imgbottomUnLocked"].gameObject.SetActive(true);
        Lock = car.Locked;
    }

    /// <summary>
    /// The UnityEngine.Object comparison treats an already-destroyed object as null. Clearing the
    /// field stops a later call from destroying it again.
    /// </summary>
    public void DestroyCar(){
        if(null != CurrCarObj){
            Destroy(CurrCarObj);
            CurrCarObj = null;
        }
    }

    public override void ShowPanel(){
        base.ShowPanel();
        ActiveDown();
    }

    /// <summary>
    /// The preview is destroyed and CarPos hidden before base.HidePanel runs, so no model is left
    /// behind the next screen.
    /// </summary>
    public override void HidePanel(){
        DestroyCar();
        DisActiveDown();
        base.HidePanel();
    }

    /// <summary>
    /// Toggles the upgrade container. Opening it also closes the colour panel and its buy
    /// container, and closing it touches nothing else.
    /// </summary>
    void OnBtnShowUp(){
        if(!ImgDict[imgUpContainer].gameObject.active){
            ImgDict[imgColor].gameObject.SetActive(false);
            ImgDict[imgBuyColorContainer].gameObject.SetActive(false);
            ImgDict[imgUpContainer].gameObject.SetActive(true);
        }
        else{
            ImgDict[imgUpContainer].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Toggles the colour panel. Closing it also hides the buy container and brings back the bottom
    /// bar, and opening it hides that bar.
    /// </summary>
    public void OnBtnShowColor(){
        if(ImgDict[imgColor].gameObject.activeSelf){
            ImgDict[imgBuyColorContainer].gameObject.SetActive(false);
            ImgDict[imgColor].gameObject.SetActive(false);
            ImgDict["imgbottomUnLocked"].gameObject.SetActive(true);
        }
        else{
            ImgDict[imgColor].gameObject.SetActive(true);
            ImgDict["imgbottomUnLocked"].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Closes the sign-in panel, shows the car again, and stops the countdown.
    /// </summary>
    public void OnBtnSign(){
        CarPos.gameObject.SetActive(true);
        ImgDict[imgSign].gameObject.SetActive(false);
        // Stopping by string name only affects a coroutine that was started with the same string
        // name.
        StopCoroutine("UpdateSignTime");
    }

    /// <summary>
    /// Hides the car, scales the sign-in panel in with UIAnimation from zero to full size over 0.3,
    /// and resets the four day slots before CalculateTime decides which button to enable. num is
    /// the count of days already claimed.
    /// </summary>
    public void ShowSign(int num, bool b, DateTime last){
        CarPos.gameObject.SetActive(false);
        UIAnimation.Instance.TransformScale(ImgDict[imgSign].rectTransform, Vector3.zero, Vector3.one, 0.3f, 0);
        ImgDict[imgSign].gameObject.SetActive(true);

        for(int i = 0; i <4; i++){
            // btnSign + i builds "btnSign0" to "btnSign3", the names matched in HandleButton.
            ButtonDict[btnSign + i ].gameObject.SetActive(false);
            TextDict["txtSign" + i].gameObject.SetActive(false);
            // Days already claimed show their claimed image, and the rest show a countdown label.
            if(i < num){
                ImgDict["imgGetSign"+i].gameObject.SetActive(true);
            }
            else{
                TextDict["txtSign" + i].gameObject.SetActive(true);
            }
        }
        // With nothing claimed, the first day's button is enabled at once, whatever CalculateTime
        // finds.
        if(num == 0){
            ButtonDict[btnSign + 0].gameObject.SetActive(true);
        }
        CalculateTime(last, num);
    }


    /// <summary>
    /// Countdown state shared by CalculateTime and UpdateSignTime: the next day to claim and the
    /// hours, minutes and seconds left until it opens.
    /// </summary>
    int dayNum;
    DateTime now;
    int h;
    int m;
    int s;
    /// <summary>
    /// Returns early when num is above 3, leaving the fields unchanged. Otherwise it works out the
    /// time left until the same clock time as last on the following day.
    /// </summary>
    public void CalculateTime(DateTime last, int num){
        if(num > 3){
            return;
        }
        dayNum = num;
        now = DateTime.Now;
        // After a full day has passed, the next day's button is enabled and h, m and s are left as
        // they were.
        if((now - last).Days >= 1){
            ButtonDict[btnSign + num].gameObject.SetActive(true);
        }
        else{
            // For last 10:20:00 and now 14:30:00, h = 24 - 14 + 10 = 20. The minute step then
            // gives m = 50 and h = 19, which is 19:50:00 left.
            if(now.Hour > last.Hour){
                h = 24 - now.Hour + last.Hour;
            }
            else if(now.Hour < last.Hour){
                h = last.Hour - now.Hour;
            }
            else{
                // With equal hours on the same day the count starts from a full 24 and the minute
                // step below may take one off; on the next day less than an hour is left.
                h = now.Date == last.Date ? 24 : 0;
            }
            // Minutes past last's minute are borrowed from the hour, like subtraction with a
            // carry.
            if(now.Minute > last.Minute){
                m = 60 - now.Minute + last.Minute;
                h--;
            }
            else{
                m = last.Minute - now.Minute;
            }
            // The seconds borrow works the same way and can cascade: with m at 0 it wraps to 59
            // and takes an hour off h.
            if(now.Second > last.Second){
                s = 60 - now.Second + last.Second;
                m--;
                if(m < 0){
                    m = 59;
                    h--;
                }
            }
            else{
                s = last.Second - now.Second;
            }
        }

    }

    /// <summary>
    /// Each second it redraws the countdown labels and then steps h, m and s down by one second. It
    /// loops until stopped, and OnBtnSign stops it by name.
    /// </summary>
    public IEnumerator UpdateSignTime(){
        while(true){
            for(int i = dayNum; i < 4; i++){
                // Later days are offset by whole days, e.g. dayNum 1 with 05:03:09 shows
                // "05:03:09", "29:03:09" and "53:03:09" for slots 1, 2 and 3.
                TextDict["txtSign" + i].text = (24*(i-dayNum) + h).ToString("00") + ":" + m.ToString("00") + ":" + s.ToString("00");
            }
            // Seconds carry into minutes and minutes into hours, each wrapping to 59.
            s = s - 1;
            if(s < 0){
                s = 59;
                m = m - 1;
                if(m < 0){
                    m = 59;
                    h = h - 1;
                    // h first drops below 0 on the tick after 00:00:00 is shown. That enables the
                    // button for dayNum and hides the labels of slots 0 to dayNum.
                    if(h < 0){
                        if(dayNum < 4){
                            ButtonDict[btnSign + dayNum].gameObject.SetActive(true);
                            for(int i = 0; i <= dayNum; i++){
                                TextDict["txtSign" + i].gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Showing the bonus panel hides the upgrade container and the car, and hiding it brings the
    /// car back.
    /// </summary>
    void ShowBonus(bool isShow){
        if(isShow){
            ImgDict[imgUpContainer].gameObject.SetActive(false);
            CarPos.gameObject.SetActive(false);
            ImgDict[imgBonus].gameObject.SetActive(true);
        }    
        else{
            CarPos.gameObject.SetActive(true);
            ImgDict[imgBonus].gameObject.SetActive(false);
        }
    }
}
