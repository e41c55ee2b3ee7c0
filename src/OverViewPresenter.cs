/*
 * Presenter for the end-of-round screen. Show reveals the result and calls GamePause(false).
 * Button events then restart the round, advance to the next map, or forward to GameManager calls
 * for rating, sharing, leaderboards and achievements. Next and Restart both go through the
 * interstitial call, with their scene work passed in as its callback.
 */
using UnityEngine.SceneManagement;

public class OverViewPresenter : ViewPresenterMono<OverViewPresenter, OverView>
{
    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Next:

                Ads.ads.showAdMobInterstitialOnly(LoadNextMap);
                break;
            case ViewEvent.Restart:
                
                // The countdown and car audio source are switched back on before the interstitial
                // call, not inside its callback.
                GamePlay.Instance.countDown.enabled = true;
                GameMgr.Instance.lineCarControl.lineCarAudio.source.enabled = true;

                Ads.ads.showAdMobInterstitialOnly(() =>
                {
                    ViewComponent.load.gameObject.SetActive(true);
                    GameMgr.Instance.ReStartGame();
                });
                break;
                
            case ViewEvent.Rate:
                GameManager.RateGame();
                break;
            case ViewEvent.Share:
                GameManager.ShareOther();
                break;
            case ViewEvent.Rank:
                GameManager.ShowLeaderboardsRequested(PlayerManager.Instance.MapLevel, 1);
                break;
            case ViewEvent.Achievement:
                GameManager.ShowAchievementsRequested(PlayerManager.Instance.MapLevel);
                break;
            
            case ViewEvent.FreeCoins:
                GameMgr.Instance.isGetCoins = true;
                GameManager.GetFreeCoint();
                break;
            case ViewEvent.Game1:
                break;
            case ViewEvent.Game2:
                break;
        }
    }

    public void UpdateOverInfo(OverArgs oa)
    {
        ViewComponent.UpdateOverInfo(oa);
    }

    public void Show(bool isWin, bool isTimeOver = false)
    {
        // RateNum limits the rate image to two showings, since it shows and counts only while
        // RateNum is 0 or 1. Show and ShowPanel share this one counter.
        if (SetManager.Instance.RateNum < 2)
        {
            ViewComponent.imgRate.gameObject.SetActive(true);
            SetManager.Instance.RateNum++;
        }

        ViewComponent.Show(isWin, isTimeOver);
        GameMgr.Instance.GamePause(false);
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        if (SetManager.Instance.RateNum < 2)
        {
            ViewComponent.imgRate.gameObject.SetActive(true);
            SetManager.Instance.RateNum++;
        }
    }

    private void LoadNextMap()
    {
        ViewComponent.load.gameObject.SetActive(true);
        // A map's Id doubles as its index in mapList. With 5 maps, Id 3 moves to mapList[4] and
        // loads "Play" plus its sceneId. Id 4, the last map, falls back to build index 0.
        if (MapManager.Instance.currentMap.Id < MapManager.Instance.mapList.Count - 1)
        {
            MapManager.Instance.currentMap = MapManager.Instance.mapList[MapManager.Instance.currentMap.Id + 1];
            SceneManager.LoadScene("Play" + MapManager.Instance.currentMap.sceneId);
        }
        else
        {
            SceneManager.LoadScene(0);
        }
    }
}
