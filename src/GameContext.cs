/*
 * Runs one-time startup setup: it clears stored preferences, keeps the screen awake, and keeps
 * only the first context, which then registers the package name and game interface and creates
 * each manager singleton not yet present.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// 全局单例，省去手工拖放，之后所有系统一定要绑定的脚本放这里来
/// </summary>
public class GameContext : MonoBehaviour
{
    static public GameContext gameContext;
    
    /// <summary>
    /// 根据载具类型数来固定大小，这样一开始就能设置对应prefab；
    /// </summary>
    public PlayShare[] prefabs;
    
    void Awake()
    {
		// 清除存储
		PreviewLabs.PlayerPrefs.DeleteAll ();
		//unity3d屏幕常亮设置
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

        //只有一个context
        if (gameContext){
            // A duplicate context destroys its own object, but the preference wipe and sleep
            // setting above have already run for it.
            Destroy(this.gameObject);
            return;
        }else{
            gameContext = this;
        }


        //基本配置
		GameManager.SetPackage ("com.speed.racing.fever.turbo.vip");
        GameInterfaceImp gameInterface = new GameInterfaceImp();
        gameInterface.SetInterface(gameInterface);

        if(CarManager.Instance == null){
            // The car manager is sized from the prefabs array, so that array must be assigned
            // before Awake runs.
            new CarManager(GameContext.gameContext.prefabs.Length);
        }

        if(PlayerManager.Instance == null){
            new PlayerManager();
        }

        if (SetManager.Instance == null)
        {
            new SetManager();
        }
        
        if(MapManager.Instance == null){
            new MapManager();
        }
        if(GameMgr.Instance == null){
            new GameMgr();
        }
        if(ResManager.Instance == null){
            new ResManager();
        }

         Time.timeScale = 1;
    }
}
