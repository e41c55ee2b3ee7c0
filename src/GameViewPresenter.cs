/*
 * Turns game-screen view events into input flags, car effects and game-state changes. Steering and
 * pedal events go to InputSystem.inputSystem. Pause hides this panel, stops the countdown and the
 * engine audio source, then hands the pause panel's ShowPanel to GameManager.GamePause. ShowPanel
 * puts the game back into PLAY at normal time scale.
 */
using UnityEngine;

public class GameViewPresenter :ViewPresenterMono<GameViewPresenter,GameView>
{

    /// <summary>
    /// Every case except Pause unboxes o to bool, so those events must carry a bool payload; a null
    /// payload throws on the cast.
    /// </summary>
    protected override void Execute(ViewEvent ve, object o = null)
    {
        switch (ve)
        {
            case ViewEvent.Left:
                UseLeftController((bool)o);
                break;
            case ViewEvent.Right:
                UseRightController((bool)o);
                break;
            case ViewEvent.Brake:
                SetBrakeState((bool)o);
                break;
            case ViewEvent.Throttle:
                SetThrottle((bool)o);
                break;
                case ViewEvent.Pause:
                HidePanel();
                GamePlay.Instance.countDown.enabled = false;
                GameMgr.Instance.lineCarControl.lineCarAudio.source.enabled = false;
                // The pause panel's ShowPanel is passed as a method reference rather than called
                // here.
                GameManager.GamePause(PauseViewPresenter.Instance.ShowPanel);
                break;
            case ViewEvent.Full:
                UseFull((bool)o);
                break;
            case ViewEvent.CameraChange:
                // The camera change happens only on true, but the click sound plays for both true
                // and false.
                if ((bool)o)
                {
                    GameMgr.Instance.SetCameraParent();
                }
                SoundManager.Instance.PlayAudio(MusicName.click);
                break;
            case ViewEvent.Horn:
                if ((bool)o)
                {
                    // Each true press flips the car light between active and inactive, and the
                    // horn sound plays either way.
                    GameMgr.Instance.lineCarControl.carLight.SetActive(!GameMgr.Instance.lineCarControl.carLight.activeSelf);

                }
                SoundManager.Instance.PlayAudio(MusicName.Car_Horn2);
                break;
        }
    }


    private void UseFull(bool flag)
    {
        // The flag is stored on GameMgr before CarFull is called with the same value.
        GameMgr.Instance.useFull = flag;
        GameMgr.Instance.CarFull(flag);
    }

    private void UseRightController(bool flag)
    {
        InputSystem.inputSystem.right = flag;
    }
    private void UseLeftController(bool flag)
    {
        InputSystem.inputSystem.left = flag;
    }



    public void SetBrakeState(bool flag)
    {
        InputSystem.inputSystem.Brake(flag);
    }

    public void SetThrottle(bool flag)
    {
        InputSystem.inputSystem.Accel(flag);
        // For a car, the flame moves to z 0.4 while the throttle is held and back to 0.7 on
        // release. For a motorbike, the flame is shown only while held, and both mc constants are
        // set to 20 on press and on release.
        if (!GameMgr.Instance.lineCarControl.isMoto)
        {
            GameMgr.Instance.lineCarControl.flame.transform.localPosition = !flag ? new Vector3(0, 0, 0.7f) : new Vector3(0, 0, 0.4f);
        }
        else
        {
            GameMgr.Instance.lineCarControl.flame.gameObject.SetActive(flag);
            GameMgr.Instance.lineCarControl.mc.constantMax = 20;
            GameMgr.Instance.lineCarControl.mc.constantMin = 20;
        }
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        GameMgr.Instance.GameState = GameState.PLAY;
        // Setting timeScale to 1 undoes any time freeze left from a pause.
        Time.timeScale = 1;
    }

    public void UpdateFull(float f)
    {
        // Scales by 0.05, so f = 10 gives half fill and f = 20 fills the bar. Larger values clamp
        // to full.
        ViewComponent.imgFull.fillAmount = (float)(f * 0.05);
    }


}
