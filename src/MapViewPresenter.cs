/*
 * Drives the map-selection screen. Execute takes events from the MapView, writes the chosen mode,
 * way, scene and weather into MapManager.Instance.currentMap, then asks the view to redraw.
 * ShowSelectByMode and ShowSelectByScene read the player's lock flags and the GameData unlock
 * levels to draw each choice. UnLockedMap pays 5000 coins to clear one flag, and Load opens the
 * scene named "Play" plus the current sceneId. The career path instead picks the highest unlocked
 * entry of mapList. Most handlers change currentMap before the redraw that reads it.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MapViewPresenter : ViewPresenterMono<MapViewPresenter,MapView> {
	
	public MapViewPresenter():base(){}
	
	/// <summary>
	/// After the base call shows the panel, this refreshes the coin, ticket and level readouts from
	/// the player each time the panel opens.
	/// </summary>
	public override void ShowPanel() {
		base.ShowPanel();
		ViewComponent.txtPlayerCoin.text=PlayerManager.Instance.player.Coins.ToString();
       	ViewComponent.txtPlayerTickets.text=PlayerManager.Instance.player.Tickets.ToString();
        ViewComponent.ShowPlayerLevel(PlayerManager.Instance.player.CurLevel,PlayerManager.Instance.player.CurrentExp,PlayerManager.Instance.player.needExp);
	}	

	/// <summary>
	/// Every case that reads o casts it to int with no check, so a non-int payload throws
	/// InvalidCastException. The click sound plays after the switch for any event, including ones
	/// no case matches.
	/// </summary>
	protected override void Execute(ViewEvent ve, object o){
		switch(ve){
			case ViewEvent.SelectedMap:	
			int id =(int) o;
			SelectedMap(id);						
			break;
			case ViewEvent.SelectedMode://选择模式			
			int modeIndex=(int)o;
			// The index is cast straight to the enum. If currentMap is not
			// MapManager.Instance.Temp at this point, ShowSelectByMode swaps Temp in and sets it
			// to CAREER, so the mode written here is not the one drawn.
			MapManager.Instance.currentMap.gameMode=(Map.GameMode)modeIndex;		
			ShowSelectByMode();
			break;
			case ViewEvent.SelectedWay://选择模式方式
			int wayIndex=(int)o;
			MapManager.Instance.currentMap.gameWay=(Map.GameWay)wayIndex;
			ShowSelectByMode();			
			break;
			case ViewEvent.SelectedScene://选择场景
			int sceneIndex=(int)o;
			MapManager.Instance.currentMap.sceneId=sceneIndex;
			ShowSelectByScene();
			break;
			case ViewEvent.SelectedWeather://选择天气

			int weatherIndex=(int)o;
			MapManager.Instance.currentMap.weather=weatherIndex;
			ShowSelectByScene();
			break;
			case ViewEvent.Back:
			// A payload of 0 leaves for the car screen. Any other value stays here and redraws the
			// car and mode selections.
			if ((int)o == 0) {
				HidePanel();
				CarsViewPresenter.Instance.ShowPanel();
			}
			else {
				ShowSelectByCar();
				ShowSelectByMode();
			}
			break;
			case ViewEvent.Next:
			// Career shows the map list and info and picks a map through ShowCareerMap. Other
			// modes go to the scene and weather panel. In both cases Next is hidden and Play is
			// shown.
			if(MapManager.Instance.currentMap.gameMode==Map.GameMode.CAREER){
				ViewComponent.imgMaps.gameObject.SetActive(true);
				ViewComponent.imgMapInfo.gameObject.SetActive(true);
				ViewComponent.imgSelectModePanel.gameObject.SetActive(false);
				ViewComponent.imgSelectScenePanel.gameObject.SetActive(false);
				ShowCareerMap();
			}
			else{
				ViewComponent.imgMaps.gameObject.SetActive(false);
				ViewComponent.imgMapInfo.gameObject.SetActive(false);
				ViewComponent.imgSelectModePanel.gameObject.SetActive(false);
				ViewComponent.imgSelectScenePanel.gameObject.SetActive(true);
				ShowSelectByScene ();
			}				
			ViewComponent.btnNextt.gameObject.SetActive(false);		
			ViewComponent.btnPlayy.gameObject.SetActive(true);
			break;
		case ViewEvent.LoadScene:
			// Load is handed to GameManager.LoadGame as a callback instead of being called here.
			GameManager.LoadGame(Load);
			break;
		case ViewEvent.Rank:
			GameManager.ShowLeaderboardsRequested(PlayerManager.Instance.MapLevel,1);
			break;
        case ViewEvent.Level:
       		GameManager.ShowAchievementsRequested(PlayerManager.Instance.MapLevel);
			break;
			case ViewEvent.UnLocked:
			UnLockedMap((int)o);
			break;
		case ViewEvent.FreeCoins:
			GameMgr.Instance.isGetCoins=true;
			GameManager.GetFreeCoint();
			break;                      
			}
			
			SoundManager.Instance.PlayAudio(MusicName.click);
     }
    
    
    
    /// <summary>
    /// Makes mapList[i] the current map and enables Play only when that map is unlocked. i is not
    /// range-checked, so an index outside mapList throws.
    /// </summary>
    private void SelectedMap(int i){			
			MapManager.Instance.currentMap=MapManager.Instance.mapList[i];
			if(MapManager.Instance.mapList[i].Locked){
				ViewComponent.btnPlayy.interactable=false;
			}else{
				ViewComponent.btnPlayy.interactable=true;
			}
			ViewComponent.ShowMap(MapManager.Instance.currentMap);
     }
    
    public void ShowSelectByCar(){
		ViewComponent.ShowSelectByCar(CarManager.Instance.currentCar.name);
	}
	/// <summary>
	/// First makes sure currentMap is the Temp entry, resetting its mode to CAREER when Temp has to
	/// be swapped in, then draws the mode panel. For ENDLESS and TIME, a chosen way whose lock flag
	/// is still set is reset to GameWay.No, yet that way's score is still read. Example: ENDLESS
	/// with gameWay Two and EndlessTwoWayLocked true gives gameWay No and score EndLessTwoScore,
	/// and the view receives both lock flags and both unlock levels. FREE always passes a score of
	/// 0.
	/// </summary>
	public void ShowSelectByMode(){
		if(MapManager.Instance.currentMap!=MapManager.Instance.Temp){
			MapManager.Instance.currentMap=MapManager.Instance.Temp;
			MapManager.Instance.currentMap.gameMode=Map.GameMode.CAREER;
		}
		float score=0f;
		switch(MapManager.Instance.currentMap.gameMode){
			case Map.GameMode.CAREER:				
				// Career passes no locks, a zero score and zero levels, so the view relies only on
				// the map.
				ViewComponent.ShowSelectByMode(false,false,0f,0,0
				                               ,MapManager.Instance.currentMap);			
				break;
		case Map.GameMode.ENDLESS:		
			// If gameWay is neither One nor Two, score stays 0 and gameWay is left unchanged.
			if(Map.GameWay.One.Equals(MapManager.Instance.currentMap.gameWay)){
				if(PlayerManager.Instance.player.EndlessOneWayLocked){
					MapManager.Instance.currentMap.gameWay=Map.GameWay.No;
				}
				score=PlayerManager.Instance.player.EndLessOneScore;
			}else if(Map.GameWay.Two.Equals(MapManager.Instance.currentMap.gameWay)){
				if(PlayerManager.Instance.player.EndlessTwoWayLocked){
					MapManager.Instance.currentMap.gameWay=Map.GameWay.No;
				}
				score=PlayerManager.Instance.player.EndLessTwoScore;
			}
			ViewComponent.ShowSelectByMode(PlayerManager.Instance.player.EndlessOneWayLocked,
       		                               PlayerManager.Instance.player.EndlessTwoWayLocked,               		
			                               score,GameData.endlessOneWayLockedLevel,GameData.endlessTwoWayLockedLevel
			                               ,MapManager.Instance.currentMap);
			break;
		case Map.GameMode.TIME:				
			if(Map.GameWay.One.Equals(MapManager.Instance.currentMap.gameWay)){
				if(PlayerManager.Instance.player.TimeOneWayLocked){
					MapManager.Instance.currentMap.gameWay=Map.GameWay.No;
				}
				score=PlayerManager.Instance.player.TimeOneScore;
			}else if(Map.GameWay.Two.Equals(MapManager.Instance.currentMap.gameWay)){
				if(PlayerManager.Instance.player.TimeTwoWayLocked){
					MapManager.Instance.currentMap.gameWay=Map.GameWay.No;
				}
				score=PlayerManager.Instance.player.TimeTwoScore;
			}
			ViewComponent.ShowSelectByMode(PlayerManager.Instance.player.TimeOneWayLocked,
       		                               PlayerManager.Instance.player.TimeTwoWayLocked,               		
			                               score,GameData.timeOneWayLockedLevel,GameData.timeTwoWayLockedLevel
			                               ,MapManager.Instance.currentMap);
			break;
		case Map.GameMode.FREE:			
			if(Map.GameWay.One.Equals(MapManager.Instance.currentMap.gameWay)){
				if(PlayerManager.Instance.player.FreeOneWayLocked){
					 MapManager.Instance.currentMap.gameWay=Map.GameWay.No;}
			}else if(Map.GameWay.Two.Equals(MapManager.Instance.currentMap.gameWay)){
				if(PlayerManager.Instance.player.FreeTwoWayLocked){
					 MapManager.Instance.currentMap.gameWay=Map.GameWay.No;}
			}
			ViewComponent.ShowSelectByMode(PlayerManager.Instance.player.FreeOneWayLocked,
       		                               PlayerManager.Instance.player.FreeTwoWayLocked,               		
			                               0,GameData.freeOneWayLockedLevel,GameData.freeTwoWayLockedLevel
			                               ,MapManager.Instance.currentMap);
			break;
		}		
	}
	/// <summary>
	/// Chooses the day, dusk and night lock flags and unlock levels for sceneId 0 to 3 and passes
	/// them along with the current weather. Any other sceneId draws nothing.
	/// </summary>
	public void ShowSelectByScene(){			
		switch(MapManager.Instance.currentMap.sceneId){	
			case 0:
			ViewComponent.ShowSelectByScene(0,
			                                PlayerManager.Instance.player.Scene0DayLocked,
			                                PlayerManager.Instance.player.Scene0DuskLocked,
			                                PlayerManager.Instance.player.Scene0NightLocked,
			                                GameData.scene0dayLockedLevel,
			                                GameData.scene0duskLockedLevel,
			                                GameData.scene0nightLockedLevel
			                                ,MapManager.Instance.currentMap.weather);
			break;
			case 1:
			ViewComponent.ShowSelectByScene(1,
			                                PlayerManager.Instance.player.Scene1DayLocked,
			                                PlayerManager.Instance.player.Scene1DuskLocked,
			                                PlayerManager.Instance.player.Scene1NightLocked,
			                                GameData.scene1dayLockedLevel,
			                                GameData.scene1duskLockedLevel,
			                                GameData.scene1nightLockedLevel
			                                ,MapManager.Instance.currentMap.weather);
			break;
			case 2:
			ViewComponent.ShowSelectByScene(2,
			                                PlayerManager.Instance.player.Scene2DayLocked,
			                                PlayerManager.Instance.player.Scene2DuskLocked,
			                                PlayerManager.Instance.player.Scene2NightLocked,
			                                GameData.scene2dayLockedLevel,
			                                GameData.scene2duskLockedLevel,
			                                GameData.scene2nightLockedLevel
			                                ,MapManager.Instance.currentMap.weather);
			break;
			case 3:
			ViewComponent.ShowSelectByScene(3,
			                                PlayerManager.Instance.player.Scene3DayLocked,
			                                PlayerManager.Instance.player.Scene3DuskLocked,
			                                PlayerManager.Instance.player.Scene3NightLocked,
			                                GameData.scene3dayLockedLevel,
			                                GameData.scene3duskLockedLevel,
			                                GameData.scene3nightLockedLevel
			                                ,MapManager.Instance.currentMap.weather);
			break;						
			default:
			break;	
		}							
	}
	
	/// <summary>
	/// Walks all of mapList to refresh each lock icon and keeps the last unlocked index, so the
	/// highest-indexed unlocked map becomes current. Example: locks [false, false, true, false]
	/// give index 3, because the loop does not stop at the first locked entry. If every map is
	/// locked, index stays 0.
	/// </summary>
	public void ShowCareerMap(){				
		int index=0;
		//展示锁
		for(int i=0;i<MapManager.Instance.mapList.Count;i++){
			ViewComponent.UpdateShowImgLocked(i,MapManager.Instance.mapList[i].Locked);
			if(!MapManager.Instance.mapList[i].Locked){
				index=i;
			}
		}	
		//玩家可以进入的最高等级地图
		MapManager.Instance.currentMap=MapManager.Instance.mapList[index];

		// After the loop this is false only when every map is locked and index fell back to 0.
		ViewComponent.btnPlayy.interactable=!MapManager.Instance.currentMap.Locked;
		ViewComponent.ShowMap(MapManager.Instance.currentMap);
		//转移汽车图片
		ViewComponent.imgcar.transform.position=ViewComponent.selectMapImgs[index].transform.position;
		ViewComponent.selectMapImgs[index].sprite=ViewComponent.currentMap;				
		ViewComponent.selectMapImgs[index].transform.localScale=new Vector3(1.5f,1.5f,1.5f);
	}	
	public void UpdateCoins(){
		ViewComponent.txtPlayerCoin.text=PlayerManager.Instance.player.Coins.ToString();
    }
    public void UpdateTickets(){
       		ViewComponent.txtPlayerTickets.text=PlayerManager.Instance.player.Tickets.ToString();
    }
    
    /// <summary>
    /// Calls PlayerManager.GetCoins(5000), and only when it returns true are the coins redrawn and
    /// a lock cleared. Ids 0 and 1 unlock way One or Two for the current ENDLESS, TIME or FREE
    /// mode. Ids 2, 3 and 4 unlock day, dusk or night for the current sceneId and set weather to 0,
    /// 1 or 2. A false return only shows the not-enough-coins tip.
    /// </summary>
    public void UnLockedMap(int lockedid){
		if(PlayerManager.Instance.GetCoins(5000)){
			UpdateCoins();
			switch(lockedid){
				case 0:
					if(MapManager.Instance.currentMap.gameMode==Map.GameMode.ENDLESS){
						PlayerManager.Instance.player.EndlessOneWayLocked=false;
					}else if(MapManager.Instance.currentMap.gameMode==Map.GameMode.TIME){
						PlayerManager.Instance.player.TimeOneWayLocked=false;
					}else if(MapManager.Instance.currentMap.gameMode==Map.GameMode.FREE){
						PlayerManager.Instance.player.FreeOneWayLocked=false;
					}
					// Choosing the way right after clearing its flag means ShowSelectByMode draws
					// it as selected instead of resetting it to No.
					MapManager.Instance.currentMap.gameWay=Map.GameWay.One;
					ShowSelectByMode();
					break;
				case 1:
					if(MapManager.Instance.currentMap.gameMode==Map.GameMode.ENDLESS){
						PlayerManager.Instance.player.EndlessTwoWayLocked=false;
					}else if(MapManager.Instance.currentMap.gameMode==Map.GameMode.TIME){
						PlayerManager.Instance.player.TimeTwoWayLocked=false;
					}else if(MapManager.Instance.currentMap.gameMode==Map.GameMode.FREE){
						PlayerManager.Instance.player.FreeTwoWayLocked=false;
					}
					MapManager.Instance.currentMap.gameWay=Map.GameWay.Two;
					ShowSelectByMode();
					break;
				case 2:
					if(MapManager.Instance.currentMap.sceneId==0){
						PlayerManager.Instance.player.Scene0DayLocked=false;
					}else if(MapManager.Instance.currentMap.sceneId==1){
						PlayerManager.Instance.player.Scene1DayLocked=false;
					}else if(MapManager.Instance.currentMap.sceneId==2){
						PlayerManager.Instance.player.Scene2DayLocked=false;
					}else if(MapManager.Instance.currentMap.sceneId==3){
						PlayerManager.Instance.player.Scene3DayLocked=false;
					}
					// Weather 0, 1 and 2 match the day, dusk and night flags cleared in cases 2, 3
					// and 4.
					MapManager.Instance.currentMap.weather=0;
					ShowSelectByScene();
					break;
				case 3:
					if(MapManager.Instance.currentMap.sceneId==0){
						PlayerManager.Instance.player.Scene0DuskLocked=false;
					}else if(MapManager.Instance.currentMap.sceneId==1){
						PlayerManager.Instance.player.Scene1DuskLocked=false;
					}else if(MapManager.Instance.currentMap.sceneId==2){
						PlayerManager.Instance.player.Scene2DuskLocked=false;
					}else if(MapManager.Instance.currentMap.sceneId==3){
						PlayerManager.Instance.player.Scene3DuskLocked=false;
					}
					MapManager.Instance.currentMap.weather=1;
					ShowSelectByScene();
					break;
				case 4:
					if(MapManager.Instance.currentMap.sceneId==0){
						PlayerManager.Instance.player.Scene0NightLocked=false;
					}else if(MapManager.Instance.currentMap.sceneId==1){
						PlayerManager.Instance.player.Scene1NightLocked=false;
					}else if(MapManager.Instance.currentMap.sceneId==2){
						PlayerManager.Instance.player.Scene2NightLocked=false;
					}else if(MapManager.Instance.currentMap.sceneId==3){
						PlayerManager.Instance.player.Scene3NightLocked=false;
					}
					MapManager.Instance.currentMap.weather=2;
					ShowSelectByScene();
					break;
				default:
					break;			
			}	
			TipViewPresenter.Instance.UpdateTipMessage("Unlocked Succeed");
		}else{
			TipViewPresenter.Instance.UpdateTipMessage("NOT Enough Coins");
		}
	}
	/// <summary>
	/// Shows the loading overlay, then loads the scene named "Play" followed by sceneId, for
	/// example "Play2" for sceneId 2. That name must exist among the build's scenes.
	/// </summary>
	private void Load(){
		ViewComponent.load.SetActive(true);
		SceneManager.LoadScene("Play"+MapManager.Instance.currentMap.sceneId);
	}


}
