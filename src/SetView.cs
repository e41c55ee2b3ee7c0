/*
 * Standalone settings window that sends sound, mirror and dropdown changes as ViewEvent messages
 * to the SetViewPresenter it attaches. It receives the resulting states back through UpdateSound
 * and UpdateMirrors, which swap the button sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetView : ViewMono
{
    public const string btnSound = "btnSound";
    public const string btnMirrors = "btnMirrors";
    public const string btnClose = "btnClose";
    public const string txtSound = "txtSound";
    public const string txtMirrors = "txtMirrors";
    public const string imgSet = "imgSet";
    public Sprite On;
    public Sprite Off;
    public Dropdown dropCamera;
    public Dropdown dropControl;

    protected override void Awake()
    {
        base.Awake();
        // A fresh event object replaces any listeners already on the dropdown, so only the index
        // handlers here fire.
        dropCamera.onValueChanged = new Dropdown.DropdownEvent();
        dropCamera.onValueChanged.AddListener(DropCameraChange);
        dropControl.onValueChanged = new Dropdown.DropdownEvent();
        dropControl.onValueChanged.AddListener(DropControlChange);
        gameObject.AddComponent<SetViewPresenter>();
    }
    protected override bool HandleButton(GameObject btn)
    {
        if (base.HandleButton(btn))
        {
            return true;
        }
        switch (btn.name)
        {
            case btnSound:
                OnSendMessage.Invoke(ViewEvent.Sound, null);
                break;
            case btnMirrors:
                OnSendMessage.Invoke(ViewEvent.Mirrors, null);
                break;
            case btnClose:
                // Close hides the whole view object. ShowSetWindow turns back on both the view
                // object and imgSet.
                ViewObject.SetActive(false);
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
    public void UpdateSound(bool b)
    {
        // Sound true shows the Off sprite, while mirrors true shows On.
        if (b == true)
            ButtonDict[btnSound].image.sprite = Off;
        else
            ButtonDict[btnSound].image.sprite = On;
    }

    public void UpdateMirrors(bool b)
    {
        if (b == false)
            ButtonDict[btnMirrors].image.sprite = Off;
        else
            ButtonDict[btnMirrors].image.sprite = On;
    }
    public void ShowSetWindow()
    {
        ViewObject.SetActive(true);
        ImgDict[imgSet].gameObject.SetActive(true);
    }

}
