/*
 * Presenter for the menu screen. On init it sets the game state to HOME and chooses which panel to
 * show. Each menu button event then goes to another presenter or to a GameManager call, and the
 * click sound plays after the switch for every event.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuViewPresenter : ViewPresenterMono<MenuViewPresenter, MenuView>
{
    protected override void InitPanel()
    {
        base.InitPanel();
        GameMgr.Instance.GameState = GameState.HOME;
        ShowPanel();
    }

    public override void ShowPanel()
    {
        // When menuBack is false, the cars panel is shown in place of this menu. GameStart is
        // called in both branches.
        if (!GameMgr.Instance.menuBack)
        {
            CarsViewPresenter.Instance.ShowPanel();
        }
        else
        {
            base.ShowPanel();
        }

        GameManager.GameStart();
    }

    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.MoreGame:
                ShareViewPresenter.Instance.ShowPanelAndMore();
                break;
            case ViewEvent.Next:
                CarsViewPresenter.Instance.ShowPanel();
                break;
            case ViewEvent.Exit:
                GameManager.ExitGame(ShareViewPresenter.Instance.ShowPanel);
                break;
            case ViewEvent.Rate:
                GameManager.RateGame();
                break;
            case ViewEvent.Share:
                GameManager.ShareOther();
                break;
            case ViewEvent.Rank:
                // The leaderboard request passes the player's MapLevel with a fixed second
                // argument of 1.
                GameManager.ShowLeaderboardsRequested(PlayerManager.Instance.MapLevel, 1);
                break;
            case ViewEvent.Level:
                GameManager.ShowAchievementsRequested(PlayerManager.Instance.MapLevel);
                break;
            case ViewEvent.Set:
                SetViewPresenter.Instance.ShowSetting();
                break;
            case ViewEvent.FreeCoins:
                // isGetCoins is set before GetFreeCoint, so the flag is already true when that
                // call runs.
                GameMgr.Instance.isGetCoins = true;
                GameManager.GetFreeCoint();
                break;
            case ViewEvent.FreeTickets:
                break;
            case ViewEvent.Game1:
                break;
            case ViewEvent.Game2:
                break;
        }

        SoundManager.Instance.PlayAudio(MusicName.click);
    }
}
