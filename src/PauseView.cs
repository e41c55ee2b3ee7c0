/*
 * Pause menu that forwards button and dropdown input as ViewEvent messages to the
 * PauseViewPresenter it attaches. It also swaps its top-level container for the settings, quit and
 * restart sub-panels. Outside code calls UpdateMirrors and UpdateSound to set the toggle sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseView : ViewMono
{
    public GameObject load;
    public Sprite On;
    public Sprite Off;
    public Dropdown dropCamera;
    public Dropdown dropControl;
    string imgContainer = "imgContainer";
    protected override void Awake()
    {
        base.Awake();
        // Each dropdown gets a new event object before its listener is added. Listeners wired on
        // the old event are dropped, so only the handler here reports the chosen index.
        dropCamera.onValueChanged = new Dropdown.DropdownEvent();
        dropCamera.onValueChanged.AddListener(DropCameraChange);
        dropControl.onValueChanged = new Dropdown.DropdownEvent();
        dropControl.onValueChanged.AddListener(DropControlChange);
        gameObject.AddComponent<PauseViewPresenter>();
    }
    protected override bool HandleButton(GameObject btn)
    {
        if (base.HandleButton(btn))
        {
            return true;
        }
        // Names are matched as literal strings. An unmatched name does nothing and still returns
        // true.
        switch (btn.name)
        {
            // 上层菜单
            case "btnResume":
                OnSendMessage.Invoke(ViewEvent.Resume, null);
                break;
            case "btnMenu":
                // Menu and Restart both send LoadScene and differ only in the payload, 0 or 1.
                OnSendMessage.Invoke(ViewEvent.LoadScene, 0);
                break;
            case "btnRestart":
                OnSendMessage.Invoke(ViewEvent.LoadScene, 1);
                break;
            case "btnShowSet":
                ShowSet();
                break;
            case "btnNoQuit":
                BtnNoQuit();
                break;
            case "btnNoRestart":
                BtnNoRestart();
                break;
                // 设置菜单
            case "btnMirrors":
                OnSendMessage.Invoke(ViewEvent.Mirrors, null);
                break;
            case "btnSound":
                OnSendMessage.Invoke(ViewEvent.Sound, null);
                break;
            case "btnClose":
                BtnCloseSet();
                break;
            case "btnGame1":
                OnSendMessage.Invoke(ViewEvent.Game1, null);
                break;
            case "btnGame2":
                OnSendMessage.Invoke(ViewEvent.Game2, null);
                break;
            case "btnLevel":
                OnSendMessage.Invoke(ViewEvent.Level, null);
                break;
            case "btnRank":
                OnSendMessage.Invoke(ViewEvent.Rank, null);
                break;
        }
        return true;
    }
    public void DropControlChange(int i)
    {
        OnSendMessage.Invoke(ViewEvent.ControlChange, i);
    }
    public void DropCameraChange(int i)
    {
        OnSendMessage.Invoke(ViewEvent.CameraChange, i);
    }
    public void UpdateMirrors(bool b)
    {
        // Mirrors shows On when its flag is true. Sound below is the reverse and shows Off when
        // its flag is true.
        if (b == false)
            ButtonDict["btnMirrors"].image.sprite = Off;
        else
            ButtonDict["btnMirrors"].image.sprite = On;
    }
    public void UpdateSound(bool b)
    {
        if (b == true)
            ButtonDict["btnSound"].image.sprite = Off;
        else
            ButtonDict["btnSound"].image.sprite = On;
    }
    public void ShowSet()
    {
        // Settings replace the top-level container. BtnCloseSet and the two "No" buttons
        // reactivate the container and hide their own sub-panel.
        ImgDict[imgContainer].gameObject.SetActive(false);
        ImgDict["imgSet"].gameObject.SetActive(true);
    }
    public void BtnNoQuit()
    {
        ImgDict[imgContainer].gameObject.SetActive(true);
        ImgDict["imgQuit"].gameObject.SetActive(false);
    }
    public void BtnNoRestart()
    {
        ImgDict[imgContainer].gameObject.SetActive(true);
        ImgDict["imgRestart"].gameObject.SetActive(false);
    }
    public void BtnCloseSet()
    {
        ImgDict[imgContainer].gameObject.SetActive(true);
        ImgDict["imgSet"].gameObject.SetActive(false);
    }
}
