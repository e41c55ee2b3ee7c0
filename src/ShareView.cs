/*
 * Runs a quit-confirmation panel: pressing Escape reopens it, and ShowPanel turns on the Yes and
 * No buttons and sets the title to QUIT. Clicks go first to the base handler, and only buttons it
 * does not claim are matched by name to game events, closing the panel, or quitting.
 */
using UnityEngine;

public class ShareView : ViewMono
{
    public const string btnGame1 = "btnGame1";
    public const string btnGame2 = "btnGame2";
    public const string btnClose = "btnClose";
    public const string btnYes = "btnYes";
    public const string btnNo = "btnNo";
    public const string txtTitle = "txtTitle";
    public const string QUIT = "QUIT";
    public const string MORE = "MORE";

    protected override void Awake()
    {
        base.Awake();
        gameObject.AddComponent<ShareViewPresenter>();
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        ShowYesNo();
    }

    void Update()
    {
        // Escape only ever shows the panel and never hides it, so repeated presses leave it in the
        // quit-confirmation state.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ShowPanel();
        }
    }

    protected override bool HandleButton(GameObject btn)
    {
        if (base.HandleButton(btn))
        {
            return true;
        }

        switch (btn.name)
        {
            case btnGame1:
                OnSendMessage(ViewEvent.Game1, null);
                break;
            case btnGame2:
                OnSendMessage(ViewEvent.Game2, null);
                break;
            case btnClose:
                HidePanel();
                break;
            case btnYes:
                Application.Quit();
                break;
            case btnNo:
                HidePanel();
                break;
            default:
                break;
        }
        // Unmatched names still return true, so callers see every button as handled.
        return true;
    }

    public void ShowYesNo()
    {
        ButtonDict[btnYes].gameObject.SetActive(true);
        ButtonDict[btnNo].gameObject.SetActive(true);
        TextDict[txtTitle].text = QUIT;
    }

    /// <summary>
    /// This reverses ShowYesNo: it hides both answer buttons and sets the title to MORE.
    /// </summary>
    public void HideYesNo()
    {
        ButtonDict[btnYes].gameObject.SetActive(false);
        ButtonDict[btnNo].gameObject.SetActive(false);
        TextDict[txtTitle].text = MORE;
    }
}
