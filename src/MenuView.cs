/*
 * Menu screen view that turns button clicks into ViewEvent messages. Start attaches a
 * MenuViewPresenter at runtime, InitPanel restores normal time speed, and HandleButton lets the
 * base class try each click before switching on the clicked GameObject's name.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MenuView : ViewMono
{
    #region 按钮

    /// <summary>
    /// Each constant must equal the button GameObject's name exactly, because HandleButton switches
    /// on btn.name.
    /// </summary>
    public const string btnMore = "btnMore";
    public const string btnPlay = "btnPlay";
    public const string btnExit = "btnExit";
    public const string btnRate = "btnRate";
    public const string btnShare = "btnShare";
    public const string btnRank = "btnRank";
    public const string btnLevel = "btnLevel";
    public const string btnSet = "btnSet";
    public const string btnGetFree = "btnGetFree";

    #endregion

    #region

    public const string txtTickets = "txtTickets";

    #endregion

    protected override void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    void Start()
    {
        // The presenter is attached in Start, so it is added after Awake has already run
        // base.Awake.
        gameObject.AddComponent < MenuViewPresenter> ();
    }

    protected override void InitPanel()
    {
        base.InitPanel();

        // Resets scaled time to normal, undoing any pause or slow-motion from an earlier screen.
        Time.timeScale = 1f;

    }

    protected override bool HandleButton(GameObject btn)
    {
        // Buttons the base class handles never reach the switch below.
        if (base.HandleButton(btn))
            return true;
        switch (btn.name)
        {
            case btnMore:
                OnSendMessage(ViewEvent.MoreGame, null);
                break;
            case btnPlay:
                OnSendMessage(ViewEvent.Next, null);
                // Next is sent before the menu hides itself.
                ViewObject.SetActive(false);
                break;
            case btnExit:
                OnSendMessage(ViewEvent.Exit, null);
                break;
            case btnRate:
                OnSendMessage(ViewEvent.Rate, null);
                break;
            case btnShare:
                OnSendMessage(ViewEvent.Share, null);
                break;
            case btnRank:
                OnSendMessage(ViewEvent.Rank, null);
                break;

            case btnLevel:
                OnSendMessage(ViewEvent.Level, null);
                break;

            case btnSet:
                OnSendMessage(ViewEvent.Set, null);
                break;

            case btnGetFree:
                OnSendMessage(ViewEvent.FreeCoins, null);
                break;
            // These two names are matched as literals rather than through constants.
            case "btnGame1": 
                OnSendMessage(ViewEvent.Game1, null);
                break;
            case "btnGame2":
                OnSendMessage(ViewEvent.Game2, null);
                break;
        }

        // Returns true even when no case matched, so every button counts as handled.
        return true;
    }


}
