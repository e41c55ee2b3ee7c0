/*
 * Drives the map-selection screen, where the player picks a map, game mode, one-way or two-way
 * direction, scene and weather. UI elements are looked up by name in the ImgDict, ButtonDict and
 * TextDict dictionaries, and Awake caches several of them into fields. Awake also attaches a
 * MapViewPresenter to the same GameObject. Button clicks become ViewEvent messages sent through
 * OnSendMessage, often with an index argument. Public Show and Update methods redraw panels,
 * markers and lock overlays from the values passed in. Down and Drag pan the map image within
 * clamped bounds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GameJolt.API;
using UnityEngine.Advertisements;



public class MapView : ViewMono
{
    /// <summary>
    /// HandleButton matches these names against btn.name in its switch, so each must equal the
    /// clicked button's GameObject name. They must be const to be used as case labels.
    /// </summary>
    public  const string btnBack="btnBack";
    public const string btnBack1 = "btnBack1";
    public const string btnGetFree = "btnGetFree";
    public const string btnGetFreeCoins = "btnGetFreeCoins";
    public const string btnPlay="btnPlay";
    public const string btnNext = "btnNext";
    public const string btnCAREER = "btnCAREER";
    public const string btnENDLESS = "btnENDLESS";
	public const string btnTIMETRIAL = "btnTIMETRIAL";
    public const string btnFREERIDE = "btnFREERIDE";
    public const string btnRank = "btnRank";
    public const string btnLevel= "btnLevel";
    public const string btnOneWayLocked = "btnOneWayLocked";
    public const string btnTwoWayLocked = "btnTwoWayLocked";
    public const string btnOneWay = "btnOneWay";
    public const string btnTwoWay = "btnTwoWay";
    public const string btnWeatherDay = "btnWeatherDay";
    public const string btnWeatherDusk = "btnWeatherDusk";
    public const string btnWeatherNight = "btnWeatherNight";
    public const string btnWeatherDayLocked = "btnWeatherDayLocked";
    public const string btnWeatherDuskLocked = "btnWeatherDuskLocked";
    public const string btnWeatherNightLocked = "btnWeatherNightLocked";
    public const string btnSecne0 = "btnSecne0";
    public const string btnSecne1 = "btnSecne1";
    public const string btnSecne2 = "btnSecne2";
    public const string btnSecne3 = "btnSecne3";
    /// <summary>
    /// These strings are keys into ImgDict and TextDict. Each key must match the name of an element
    /// in those dictionaries.
    /// </summary>
    private string imgScene = "imgScene";
	private string imgLevel="imgLevel";
    private string imgSceneSelect = "imgSceneSelect";
    private string imgWeatherSelect = "imgWeatherSelect";
    private string txtYellowNum = "txtYellowNum";
    private string txtGreenNum = "txtGreenNum";
    private string txtBuleNum = "txtBuleNum";
    private string txtMiss = "txtMiss";
    private string txtAward = "txtAward";
    private string txtMapID = "txtMapID";
    private string txtWeather = "txtWeather";
    private string txtScene = "txtScene";
    private string txtType = "txtType";
    private string txtTwoWayLocked = "txtTwoWayLocked";
    private string txtOneWayLocked = "txtOneWayLocked";
    private string txtHighestScore = "txtHighestScore";
    private string txtGameMode = "txtGameMode";
    private string txtLevel = "txtLevel";
    private string txtWeatherDayLocked = "txtWeatherDayLocked";
    private string txtWeatherDuskLocked = "txtWeatherDuskLocked";
    private string txtWeatherNightLocked = "txtWeatherNightLocked";
    /// <summary>
    /// These are also lookup keys, declared const rather than as fields.
    /// </summary>
    private const string imginfo = "imginfo";
    private const string imgGameTypeProp = "imgGameTypeProp";
    private const string imgGameTypeDistance = "imgGameTypeDistance";
    private const string imgGameTypeMiss = "imgGameTypeMiss";
    private const string imgWeather = "imgWeather";
    private const string imgType = "imgType";
    private const string imgGameMode = "imgGameMode";
    private const string imgModeSelect = "imgModeSelect";
    private const string imgWaySelect = "imgWaySelect";


    /// <summary>
    /// UpdateShowImgLocked swaps a map selector between these two sprites.
    /// </summary>
    public Sprite locked;
    public Sprite ok;


    /// <summary>
    /// SceneName and sceneSprite are both indexed by the same scene id, from Map.sceneId or the
    /// sceneid parameter. Both arrays need an entry for every id in use.
    /// </summary>
    public string[] SceneName;
    public Sprite[] sceneSprite;


    /// <summary>
    /// WeatherName and weatherSprite are both indexed by the weather value: 0 day, 1 dusk, 2 night,
    /// matching the SelectedWeather indices.
    /// </summary>
    public string[] WeatherName;
    public Sprite[] weatherSprite;

    /// <summary>
    /// gameMode is indexed by gameModeIndex 0 to 3, in the same order as GameModeName. In gametype,
    /// index 0 is used for one-way and index 1 for two-way.
    /// </summary>
    public Sprite[] gameMode;
    public Sprite[] gametype;

    /// <summary>
    /// These labels are shown in txtType for GameWay.One and GameWay.Two respectively.
    /// </summary>
    public string TypeName0;
    public string TypeName1;

    public Sprite currentMap;

    public GameObject load;

    public GameObject carContatiner;



    /// <summary>
    /// Drag uses these bounds on imgMaps.localPosition: imgX is the maximum x and imgx the minimum
    /// x, and imgY and imgy do the same for y.
    /// </summary>
    public float imgX;
    public float imgx;
    public float imgY;
    public float imgy;




   /// <summary>
   /// Hidden from the Inspector because Awake assigns it from ImgDict.
   /// </summary>
   [HideInInspector] public RectTransform imgMaps;

    /// <summary>
    /// Indexed by zero-based map Id. Each image's GameObject name must parse as an integer, because
    /// OnBtnSceneClick reads the map id from that name.
    /// </summary>
    public Image[] selectMapImgs;

    [HideInInspector]
    public Image imgcar;
     
   [HideInInspector] 
    public Button btnPlayy;
    [HideInInspector]
    public Button btnNextt;

    [HideInInspector]
    public Text txtPlayerCoin;
    [HideInInspector]
    public Text txtPlayerTickets;

    [HideInInspector]
    public Text txtCurrentCarName;

    
  [HideInInspector]  public Image imgSelectScenePanel;
    [HideInInspector]
    public Image imgSelectModePanel;

    [HideInInspector]
    public Image imgMapInfo;

    /// <summary>
    /// Pointer positions in screen space, kept between Down and successive Drag calls.
    /// </summary>
    private Vector3 nowPos;
    private Vector3 lastPos;


	/// <summary>
	/// The order matches the SelectedMode indices 0 to 3 that HandleButton sends.
	/// </summary>
	private string[] GameModeName = {"CAREER", "ENDLESS", "TIME TRIAL", "FREE RIDE"};






    /// <summary>
    /// The dictionary lookups below come after base.Awake. Every key string must match an element
    /// name, or the lookup fails.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
      
        // The presenter is added at runtime, not in the scene, so it lives on the same GameObject
        // as this view.
        this.gameObject.AddComponent<MapViewPresenter>();

      


        imgMaps = ImgDict["imgMaps"].rectTransform;
        for (int i = 0; i < selectMapImgs.Length; i++)
        {
            // Every map image shares the one handler, and OnBtnSceneClick tells them apart by
            // GameObject name.
            EventTriggerListener.Get(selectMapImgs[i].gameObject).onClick = OnBtnSceneClick;
        }



        imgcar = ImgDict["imgcar"];

       


        btnPlayy = ButtonDict[btnPlay];
        


        txtPlayerCoin =TextDict["txtPlayerCoin"];
       


        btnNextt = ButtonDict[btnNext];
       


        txtCurrentCarName =TextDict["txtCurrentCarName"];
       


        imgSelectScenePanel = ImgDict["imgSelectScenePanel"];
        imgSelectModePanel =ImgDict["imgSelectModePanel"];


        imgMapInfo = ImgDict["imgMapInfo"];

       
        txtPlayerTickets = TextDict["txtPlayerTickets"];
       
    }

    //处理按钮
    protected override bool HandleButton(GameObject btn)
    {

        // A button the base class handles returns right away, skipping both the switch and the
        // click sound below.
        if (base.HandleButton(btn))
        {
            return true;
        }

        // Most cases just forward a ViewEvent with an index. A name matching no case sends nothing
        // but still plays the click sound.
        switch (btn.name)
        {
       
            case btnPlay:
                OnSendMessage(ViewEvent.LoadScene);
                break;
            // Back sends 0 while the mode panel is active, and 1 while the scene panel or the map
            // image is showing. If none is visible, nothing is sent.
            case btnBack:
                if (imgSelectModePanel.IsActive())
                {
                    OnSendMessage(ViewEvent.Back,0);
                }
                else if (imgSelectScenePanel.IsActive() || imgMaps.gameObject.activeSelf == true)
                {
                    OnSendMessage(ViewEvent.Back,1);
                }
                break;
            case btnGetFree:
                
                OnSendMessage(ViewEvent.FreeCoins);
                break;
            // Mode indices 0 to 3 follow the same order as GameModeName and the gameMode sprites.
            case btnCAREER:

                OnSendMessage(ViewEvent.SelectedMode,0);
                
                break;
            case btnENDLESS:
                OnSendMessage(ViewEvent.SelectedMode,1);
                
                break;
			case btnTIMETRIAL:
                OnSendMessage(ViewEvent.SelectedMode,2);
                
                break;
            case btnFREERIDE:
                OnSendMessage(ViewEvent.SelectedMode,3);
                
                break;
            case btnOneWay:
                 OnSendMessage(ViewEvent.SelectedWay,0);
                
                break;
            case btnTwoWay:
                 OnSendMessage(ViewEvent.SelectedWay,1);
                
                break;
            case btnSecne0:
                OnSendMessage(ViewEvent.SelectedScene,0);
                
                break;
            case btnSecne1:
                OnSendMessage(ViewEvent.SelectedScene,1);
                
                break;
            case btnSecne2:
                OnSendMessage(ViewEvent.SelectedScene,2);

                break;
            case btnSecne3:
                OnSendMessage(ViewEvent.SelectedScene,3);
                
                break;
            case btnWeatherDay:
                OnSendMessage(ViewEvent.SelectedWeather,0);
                
                break;
            case btnWeatherDusk:
                OnSendMessage(ViewEvent.SelectedWeather,1);
                
                break;
            case btnWeatherNight:
                OnSendMessage(ViewEvent.SelectedWeather,2);
                
                break;

            // UnLocked indices run 0 one-way, 1 two-way, 2 day, 3 dusk, 4 night.
            case btnOneWayLocked:
                OnSendMessage(ViewEvent.UnLocked,0);
                break;
             case btnTwoWayLocked:
                OnSendMessage(ViewEvent.UnLocked,1);
                break;
             case btnWeatherDayLocked:
                OnSendMessage(ViewEvent.UnLocked,2);
                break;
             case btnWeatherDuskLocked:
                OnSendMessage(ViewEvent.UnLocked,3);
                break;
             case btnWeatherNightLocked:
                OnSendMessage(ViewEvent.UnLocked,4);
                break;
             case btnNext:
                OnSendMessage(ViewEvent.Next);
                break;
            case btnRank:
                OnSendMessage(ViewEvent.Rank);
                break;
			case btnLevel:
                OnSendMessage(ViewEvent.Level);
                break;
        }
        // This runs for every button not consumed by the base class, including unmatched ones.
        SoundManager.Instance.PlayAudio(MusicName.click);
        return true;
    }



    /// <summary>
    /// The fill is the fraction of experience earned. For example, 30 of 120 gives 0.25, a
    /// quarter-filled bar. This is float division, so a zero currentNeedExp does not throw.
    /// </summary>
    public void ShowPlayerLevel(int level, float currentExp, float currentNeedExp){
        
        
        TextDict[txtLevel].text = level.ToString();
        
        ImgDict[imgLevel].fillAmount = currentExp/currentNeedExp;
    }

    /// <summary>
    /// Both the info panel and the car marker are moved onto the selector image of the current map.
    /// The three game-type panels are hidden first, so only the one matching gameType ends up
    /// visible.
    /// </summary>
    public void ShowMap(Map currentMap)
    {
        ImgDict[imginfo].transform.position = selectMapImgs[currentMap.Id].transform.position;
        ImgDict[imgGameTypeProp].gameObject.SetActive(false);
        ImgDict[imgGameTypeDistance].gameObject.SetActive(false);
        ImgDict[imgGameTypeMiss].gameObject.SetActive(false);
        switch (currentMap.gameType)
        {
            case Map.GameType.Prop:
                ImgDict[imgGameTypeProp].gameObject.SetActive(true);
                TextDict[txtYellowNum].text = currentMap.yellowCard.ToString();
                TextDict[txtGreenNum].text = currentMap.greenCard.ToString();
                TextDict[txtBuleNum].text = currentMap.blueCard.ToString();
                break;
            case Map.GameType.Distance:
                ImgDict[imgGameTypeDistance].gameObject.SetActive(true);
                break;
            case Map.GameType.Miss:
                ImgDict[imgGameTypeMiss].gameObject.SetActive(true);
                // Rich-text color tags wrap missNum and passTime. For example, 10 and 60 read
                // "OverTake 10 Cars In 60 Seconds" with both numbers in the given color.
                TextDict[txtMiss].text = "OverTake <color=#28ff00ff>" + currentMap.missNum + "</color> Cars In <color=#28ff00ff>" + currentMap.passTime + "</color> Seconds";
                break;

        }

        // Id is zero-based, so map 0 is shown to the player as "1".
        TextDict[txtMapID].text = (currentMap.Id + 1).ToString();
        TextDict[txtAward].text =currentMap.award.ToString();


        TextDict[txtScene].text = SceneName[currentMap.sceneId];
        
        ImgDict[imgScene].sprite = sceneSprite[currentMap.sceneId];
        ImgDict[imgScene].gameObject.SetActive(true);




        TextDict[txtWeather].text = WeatherName[currentMap.weather];
        
        ImgDict[imgWeather].sprite = weatherSprite[currentMap.weather];
        ImgDict[imgWeather].gameObject.SetActive(true);

        // Only One and Two change the type text and sprite here. For any other gameWay, imgType
        // keeps its previous sprite but is still activated below.
        switch (currentMap.gameWay)
        {
            case Map.GameWay.One:
                TextDict[txtType].text =TypeName0;
                
                
                ImgDict[imgType].sprite = gametype[0];
                break;
            case Map.GameWay.Two:
                TextDict[txtType].text = TypeName1;
                
                
                ImgDict[imgType].sprite = gametype[1];
                break;
            
        }
        ImgDict[imgType].gameObject.SetActive(true);

        imgcar.transform.position = selectMapImgs[currentMap.Id].transform.position;
        
    }

	/// <summary>
	/// A locked map takes the locked sprite and keeps its current scale. An unlocked map takes the
	/// ok sprite and its scale is reset to one.
	/// </summary>
	public void UpdateShowImgLocked(int id,bool Locked){		
		if (Locked) {
			selectMapImgs[id].sprite = locked;
		}
		else
		{
			selectMapImgs[id].sprite = ok;
			selectMapImgs[id].transform.localScale = Vector3.one;
		}
	}


    //选取地图响应的按钮的点击事件
    public void OnBtnSceneClick(GameObject go)
    {
        // int.Parse throws a FormatException if the GameObject name is not an integer.
        int id = int.Parse(go.name);
       OnSendMessage(ViewEvent.SelectedMap, id);

    }

    /// <summary>
    /// Moves the screen to the mode step. The car container, Play button, scene panel, map and map
    /// info are hidden, while Next and the mode panel are shown.
    /// </summary>
    public void ShowSelectByCar(string carName)
    {
        carContatiner.SetActive(false);
        txtCurrentCarName.text = carName;
        btnPlayy.gameObject.SetActive(false);
        btnNextt.gameObject.SetActive(true);

        imgSelectModePanel.gameObject.SetActive(true);
        imgSelectScenePanel.gameObject.SetActive(false);
        imgMaps.gameObject.SetActive(false);
        imgMapInfo.gameObject.SetActive(false);

        ImgDict[imgType].gameObject.SetActive(false);

    }


    /// <summary>
    /// Next is enabled when at least one direction is unlocked. CAREER then forces it on, while
    /// GameWay.No outside CAREER forces it off. For example, with ENDLESS, gameWay Two, one-way
    /// locked and two-way unlocked, Next is enabled, the marker sits on btnTwoWay, and the
    /// truncated score is shown.
    /// </summary>
    public void ShowSelectByMode(bool oneWayLocked ,bool twoWayLocked,float score,int oneWayLevel,int twoWayLevel, Map current)
    {
        btnNextt.interactable =!oneWayLocked || !twoWayLocked;
        ImgDict[imgWaySelect].gameObject.SetActive(false);
        ImgDict[imgScene].gameObject.SetActive(false);
        ImgDict[imgWeather].gameObject.SetActive(false);

        TextDict[txtHighestScore].gameObject.SetActive(false);

        // The index stays 0 if gameMode matches none of the cases below, so the CAREER label and
        // sprite would be shown.
        int gameModeIndex = 0;
      




			switch(current.gameMode){
				case Map.GameMode.CAREER:
				ImgDict[imgModeSelect].transform.position = ButtonDict[btnCAREER].transform.position;
                    ImgDict[imgWaySelect].gameObject.SetActive(false);
                    ImgDict[imgType].gameObject.SetActive(false);
                    ImgDict[imgScene].gameObject.SetActive(false);
                    ImgDict[imgWeather].gameObject.SetActive(false);
                    gameModeIndex = 0;
                    btnNextt.interactable = true;
                    break;
                case Map.GameMode.ENDLESS:
                    ImgDict[imgModeSelect].transform.position = ButtonDict[btnENDLESS].transform.position;
                    gameModeIndex = 1;

                    TextDict[txtHighestScore].gameObject.SetActive(true);
                    // The cast truncates the score, so 1234.9 is shown as "1234".
                    TextDict[txtHighestScore].text = ((int)score).ToString();
                    break;
                case Map.GameMode.TIME:
                    ImgDict[imgModeSelect].transform.position = ButtonDict[btnTIMETRIAL].transform.position;
                    gameModeIndex = 2;

                    TextDict[txtHighestScore].gameObject.SetActive(true);
                    TextDict[txtHighestScore].text = ((int)score).ToString();
                    break;
                case Map.GameMode.FREE:
                    ImgDict[imgModeSelect].transform.position = ButtonDict[btnFREERIDE].transform.position;
                    gameModeIndex = 3;
                    break;

            }

            switch (current.gameWay)
            {
                case Map.GameWay.One:
                    if (!oneWayLocked)
                    {
                        // In CAREER the direction marker stays hidden but is still positioned and
                        // the type is still shown.
                        if (current.gameMode != Map.GameMode.CAREER)
                        {
                            ImgDict[imgWaySelect].gameObject.SetActive(true);
                        }
                        ImgDict[imgWaySelect].transform.position = ButtonDict[btnOneWay].transform.position;
                        TextDict[txtType].text = TypeName0;
                        ImgDict[imgType].sprite = gametype[0];
                        ImgDict[imgType].gameObject.SetActive(true);
                    }
                   
                    break;
                case Map.GameWay.Two:
                   if (!twoWayLocked)
                    {
                        if (current.gameMode != Map.GameMode.CAREER)
                        {
                            ImgDict[imgWaySelect].gameObject.SetActive(true);
                        }
                        ImgDict[imgWaySelect].transform.position = ButtonDict[btnTwoWay].transform.position;
                        TextDict[txtType].text = TypeName1;
                        ImgDict[imgType].sprite = gametype[1];
                        ImgDict[imgType].gameObject.SetActive(true);
                    }
                   
                    break;
                // With no direction chosen, the high score and type image are hidden again, even
                // if the mode case above showed the score.
                case Map.GameWay.No:
                    if (current.gameMode != Map.GameMode.CAREER)
                    {
                        btnNextt.interactable = false;
                    }
                    TextDict[txtHighestScore].gameObject.SetActive(false);
                    ImgDict[imgType].gameObject.SetActive(false);
                    break;

            }


            TextDict[txtGameMode].text = GameModeName[gameModeIndex];
            ImgDict[imgGameMode].sprite = gameMode[gameModeIndex];


            // The direction buttons appear only for non-CAREER modes. The locked overlays follow
            // the lock flags alone, and their texts show the level each direction needs.
            ButtonDict[btnOneWay].gameObject.SetActive(gameModeIndex > 0);
            ButtonDict[btnTwoWay].gameObject.SetActive(gameModeIndex > 0);
            ButtonDict[btnOneWayLocked].gameObject.SetActive(oneWayLocked);
            ButtonDict[btnTwoWayLocked].gameObject.SetActive(twoWayLocked);

            TextDict[txtOneWayLocked].text = oneWayLevel.ToString();
            TextDict[txtTwoWayLocked].text = twoWayLevel.ToString();
        
    }


    /// <summary>
    /// Play is enabled when any weather is unlocked. The weather marker and the weather image
    /// become visible only if the chosen weather is unlocked. A weather value outside 0 to 2 leaves
    /// both hidden.
    /// </summary>
    public void ShowSelectByScene(int sceneid,bool dayLocked, bool duskLocked, bool nightLocked, int dayLockedLevel,int duskLockedLevel,int nightLockedLevel, int weather)
    {
        TextDict[txtHighestScore].gameObject.SetActive(false);
        btnPlayy.interactable = !dayLocked || !duskLocked || !nightLocked;

        ImgDict[imgWeatherSelect].gameObject.SetActive(false);
        ImgDict[imgWeather].gameObject.SetActive(false);
		switch(weather){
			case 0:
                if (!dayLocked)
                {
                    ImgDict[imgWeatherSelect].gameObject.SetActive(true);
                    ImgDict[imgWeatherSelect].transform.position = ButtonDict[btnWeatherDay].transform.position;
                    ImgDict[imgWeather].gameObject.SetActive(true);
                }
				break;
			case 1:
                if (!duskLocked)
                {
                    ImgDict[imgWeatherSelect].gameObject.SetActive(true);
                    ImgDict[imgWeatherSelect].transform.position = ButtonDict[btnWeatherDusk].transform.position;
                    ImgDict[imgWeather].gameObject.SetActive(true);
                }
				break;
			case 2:
                 if (!nightLocked)
                    {

                    ImgDict[imgWeatherSelect].gameObject.SetActive(true);
                    ImgDict[imgWeatherSelect].transform.position = ButtonDict[btnWeatherNight].transform.position;
                    ImgDict[imgWeather].gameObject.SetActive(true);
                }
			break;

		}

		// A sceneid outside 0 to 3 leaves the scene marker where it was, but the arrays below are
		// still indexed with it.
		switch(sceneid){
		case 0:
			ImgDict[imgSceneSelect].transform.position = ButtonDict[btnSecne0].transform.position;
			break;
		case 1:
                ImgDict[imgSceneSelect].transform.position = ButtonDict[btnSecne1].transform.position;
                break;
		case 2:
                ImgDict[imgSceneSelect].transform.position = ButtonDict[btnSecne2].transform.position;
                break;
		case 3:
                ImgDict[imgSceneSelect].transform.position = ButtonDict[btnSecne3].transform.position;
                break;
		}

		// These show the level needed to unlock each weather, on the overlays toggled at the end
		// of this method.
		TextDict[txtWeatherDayLocked].text = dayLockedLevel.ToString();
		TextDict[txtWeatherDuskLocked].text = duskLockedLevel.ToString();
		TextDict[txtWeatherNightLocked].text = nightLockedLevel.ToString();

        TextDict[txtScene].text = SceneName[sceneid];
        
        ImgDict[imgScene].sprite = sceneSprite[sceneid];
        ImgDict[imgScene].gameObject.SetActive(true);




        TextDict[txtWeather].text = WeatherName[weather];
        
        // The sprite is set even when the weather is locked, but the image's visibility was
        // already decided in the switch above.
        ImgDict[imgWeather].sprite = weatherSprite[weather];


        ButtonDict[btnWeatherDayLocked].gameObject.SetActive(dayLocked);
        ButtonDict[btnWeatherDuskLocked].gameObject.SetActive(duskLocked);
        ButtonDict[btnWeatherNightLocked].gameObject.SetActive(nightLocked);
        

    }
	
	


   
    /// <summary>
    /// Both positions are set to the press point, so the first Drag measures its movement from
    /// where the pointer went down.
    /// </summary>
    public void Down(BaseEventData data)
    {

        nowPos = ((PointerEventData)data).position;
        lastPos = ((PointerEventData)data).position;
    }

    /// <summary>
    /// Each call adds only the pointer movement since the previous event, then clamps. For example,
    /// with imgX 100, x at 90 and a 25-pixel move right, x becomes 115 and is clamped to 100.
    /// </summary>
    public void Drag(BaseEventData data)
    {
        nowPos = ((PointerEventData)data).position;


        float imgMovex = nowPos.x - lastPos.x;
        float imgMovey = nowPos.y - lastPos.y;
        Vector3 a = imgMaps.localPosition;
        a.x = a.x + imgMovex;
        a.y = a.y + imgMovey;
        // z is forced to 0 so the map never drifts in depth.
        a.z = 0;

        if (a.x > imgX)
        {
            a.x = imgX;
        }

        if (a.x < imgx)
        {
            a.x = imgx;
        }

        if (a.y > imgY)
        {
            a.y = imgY;
        }

        if (a.y < imgy)
        {
            a.y = imgy;
        }

        imgMaps.localPosition = a;

        // Updating lastPos here keeps the movement incremental, so past movement is not added
        // again on the next event.
        lastPos = nowPos;
    }
}
