/*
 * Presenter for the pause menu. ShowPanel sets the PAUSE state, calls GamePause(false) and syncs
 * the controller, sound, mirror and dropdown widgets with SetManager. Execute writes each setting
 * change to SetManager and applies it to the live car or camera, and ResumeGame reverses the
 * pause. The camera and control dropdown indices are used directly as camera-parent and controller
 * indices.
 */
using UnityEngine.SceneManagement;

public class PauseViewPresenter : ViewPresenterMono<PauseViewPresenter, PauseView>
{
    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.LoadScene:
                // The payload is an int. A value of 0 leaves through ExitMenu with LoadMenu as its
                // callback; any other value hands ReloadScene to the interstitial call.
                if (((int) o) == 0)
                {
                    GameManager.ExitMenu(LoadMenu);
                }
                else
                {
                    Ads.ads.showAdMobInterstitialOnly(ReloadScene);
                }

                break;

            case ViewEvent.Resume:
                ResumeGame();
                break;
            case ViewEvent.Sound:
                SetManager.Instance.SoundMute = !SetManager.Instance.SoundMute;
                ViewComponent.UpdateSound(SetManager.Instance.SoundMute);
                break;
            case ViewEvent.Mirrors:
                // The toggle is flipped first, and the new value then goes to both the view and
                // SetUseMirrors.
                SetManager.Instance.UseMirrors = !SetManager.Instance.UseMirrors;
                ViewComponent.UpdateMirrors(SetManager.Instance.UseMirrors);
                SetManager.Instance.SetUseMirrors(SetManager.Instance.UseMirrors);
                break;
            case ViewEvent.CameraChange:
                var cameraIndex = (int) o;
                SetManager.Instance.CameraType = cameraIndex;
                SetDefCamera(cameraIndex);
                break;
            case ViewEvent.ControlChange:
                SetManager.Instance.ControlType = (int) o;
                SetDefController();
                break;
            case ViewEvent.Rank:
                GameManager.ShowLeaderboardsRequested(PlayerManager.Instance.MapLevel, 1);
                break;
            case ViewEvent.Level:
                GameManager.ShowAchievementsRequested(PlayerManager.Instance.MapLevel);
                break;
        }

        SoundManager.Instance.PlayAudio(MusicName.click);
    }

    private void LoadScene(bool b)
    {
        if (b)
        {
            SceneManager.LoadScene(GameMgr.Instance.garageName);
        }
        else
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    private void LoadMenu()
    {
        SceneManager.LoadScene(0);
    }

    private void ReloadScene()
    {
        ViewComponent.load.gameObject.SetActive(true);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    private void ResumeGame()
    {
        // This reverses ShowPanel: the panel is hidden, the game panel is shown, the countdown and
        // car audio are switched on, and GamePause gets true where ShowPanel passed false.
        HidePanel();
        GameViewPresenter.Instance.ShowPanel();
        GamePlay.Instance.countDown.enabled = true;
        GameMgr.Instance.lineCarControl.lineCarAudio.source.enabled = true;

        GameMgr.Instance.GamePause(true);
    }

    public void SetDefCamera(int ty)
    {
        // Indices 0 to 3 go straight to SetCameraParent. Any other index skips that call but is
        // still stored in currentCameraParentIndex.
        switch (ty)
        {
            case 0:
                GameMgr.Instance.SetCameraParent(0);
                break;
            case 1:
                GameMgr.Instance.SetCameraParent(1);
                break;
            case 2:
                GameMgr.Instance.SetCameraParent(2);
                break;
            case 3:
                GameMgr.Instance.SetCameraParent(3);
                break;
        }

        GameMgr.Instance.currentCameraParentIndex = ty;
    }

    public void SetDefController()
    {
        // ControlType 0 selects SetTiltController, 1 selects SetButtonController and 2 selects
        // SetWheelController. Any other value leaves the controller unchanged.
        switch (SetManager.Instance.ControlType)
        {
            case 0:
                SetTiltController();
                break;
            case 1:
                SetButtonController();
                break;
            case 2:
                SetWheelController();
                break;
        }
    }

    private void SetMirrorsAndSound()
    {
        ViewComponent.UpdateSound(SetManager.Instance.SoundMute);
        ViewComponent.UpdateMirrors(SetManager.Instance.UseMirrors);
    }

    private void SetController(int ty)
    {
        InputSystem.inputSystem.SwitchController(ty);
    }

    private void SetTiltController()
    {
        GameMgr.Instance.lineCarControl.wheelControl = false;
        SetController(0);
    }

    private void SetWheelController()
    {
        // Only wheel mode sets wheelControl to true. Each mode passes SwitchController the same
        // index it has as a ControlType.
        GameMgr.Instance.lineCarControl.wheelControl = true;
        SetController(2);
    }

    private void SetButtonController()
    {
        GameMgr.Instance.lineCarControl.wheelControl = false;
        SetController(1);
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        GameMgr.Instance.GameState = GameState.PAUSE;
        GameMgr.Instance.GamePause(false);

        // The controller is reapplied from the saved ControlType each time the panel opens. The
        // dropdowns are set from currentCameraParentIndex and ControlType so they show the active
        // choices.
        SetDefController();
        SetMirrorsAndSound();
        ViewComponent.dropCamera.value = GameMgr.Instance.currentCameraParentIndex;
        ViewComponent.dropControl.value = SetManager.Instance.ControlType;
    }
}
