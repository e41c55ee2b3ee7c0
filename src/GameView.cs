/*
 * Turns presses and releases of the on-screen driving buttons into view events for the rest of the
 * game. Awake attaches a GameViewPresenter. InitPanel then gives every button press and release
 * listeners, which pass through SendButtonEvent and call OnSendMessage with true on press and
 * false on release. Clicks reach HandleButton, which lets the base class try first and handles
 * only btnPause itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameView : ViewMono
{

    /// <summary>
    /// These values must equal the button GameObject names exactly, because SendButtonEvent matches
    /// on go.name.
    /// </summary>
    public const string btnSteerLeft = "btnSteerLeft";
    public const string btnSteerRight = "btnSteerRight";
    public const string btnFull = "btnFull";
    public const string btnBrakeW = "btnBrakeW";
    public const string btnThrottleW = "btnThrottleW";
    public const string btnBrakeG = "btnBrakeG";
    public const string btnThrottleG = "btnThrottleG";
    public const string btnThrottleA = "btnThrottleA";
    public const string btnBrakeA = "btnBrakeA";
    public const string btnHorn = "btnHorn";
    public const string btnCamera = "btnCamera";

    [HideInInspector]
    public UnityEngine.UI.Image imgFull;

    protected override void Awake()
    {
        base.Awake();
        gameObject.AddComponent<GameViewPresenter>();
    }

    protected override void InitPanel()
    {
        base.InitPanel();

        // Every button in ButtonDict gets press and release listeners, including ones
        // SendButtonEvent has no case for; those send nothing.
        foreach (var item in ButtonDict.Values)
        {
            var listener = item.gameObject.AddComponent<EventTriggerListener>();
            listener.onDown = OnDown;
            listener.onUp = OnUp;
        }
        // The panel is expected to have an image registered under "imgFull".
        imgFull = ImgDict["imgFull"];
    }
    /// <summary>
    /// The flag b is true while pressed and false on release, so a held control reports both edges.
    /// </summary>
    private void SendButtonEvent(GameObject go, bool b)
    {
        switch (go.name)
        {
            case btnSteerLeft:
                OnSendMessage(ViewEvent.Left, b);
                break;
            case btnSteerRight:
                OnSendMessage(ViewEvent.Right, b);
                break;
            case btnFull:
                OnSendMessage(ViewEvent.Full, b);
                break;
            // The W, G and A variants share the Brake or Throttle event, so a receiver cannot tell
            // which variant was used.
            case btnBrakeW:
                OnSendMessage(ViewEvent.Brake, b);
                break;
            case btnThrottleW:
                OnSendMessage(ViewEvent.Throttle, b);
                break;
            case btnBrakeG:
                OnSendMessage(ViewEvent.Brake, b);
                break;
            case btnThrottleG:
                OnSendMessage(ViewEvent.Throttle, b);
                break;
            case btnThrottleA:
                OnSendMessage(ViewEvent.Throttle, b);
                break;
            case btnBrakeA:
                OnSendMessage(ViewEvent.Brake, b);
                break;
            case btnHorn:
                OnSendMessage(ViewEvent.Horn, b);
                break;
            case btnCamera:
                OnSendMessage(ViewEvent.CameraChange, b);
                break;
            default:
                break;
        }
    }
    void OnUp(GameObject go)
    {
        SendButtonEvent(go, false);
    }
    void OnDown(GameObject go)
    {
        SendButtonEvent(go, true);
    }
    protected override bool HandleButton(GameObject btn)
    {
        if (base.HandleButton(btn))
            return true;
        switch (btn.name)
        {
            // Pause sends null because a click carries no pressed or released state.
            case "btnPause":
                OnSendMessage(ViewEvent.Pause, null);
                break;
            default:
                break;
        }
        // Returns true even for unmatched names, so callers treat every button as handled.
        return true;
    }
}
