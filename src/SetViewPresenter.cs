/*
 * Handles settings events by toggling or assigning values on SetManager.Instance and mirroring
 * them in the SetView. ShowSetting opens the window and pushes the stored values into its toggles
 * and dropdowns.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetViewPresenter : ViewPresenterMono<SetViewPresenter,SetView> {

    protected override void Execute(ViewEvent ve, object o){
    switch(ve){
			case ViewEvent.Sound:
			// The view is updated from the new mute value, and PlayBGM is called only after the
			// flag has changed.
			SetManager.Instance.SoundMute	=	!SetManager.Instance.SoundMute;
			ViewComponent.UpdateSound(SetManager.Instance.SoundMute);	
            SoundManager.Instance.PlayBGM();		
			break;
			case ViewEvent.Mirrors:
			SetManager.Instance.UseMirrors	=	!SetManager.Instance.UseMirrors;
			ViewComponent.UpdateMirrors(SetManager.Instance.UseMirrors);			
			break;			
			case ViewEvent.CameraChange:
			// The dropdown index is stored directly as the type, the same value ShowSetting writes
			// back into dropCamera.
			SetManager.Instance.CameraType	=	(int)o;
			break;
            case ViewEvent.ControlChange:
			SetManager.Instance.ControlType=(int)o;
			break;
    }
    }
    public override void HidePanel() {
		base.HidePanel();
    }
    public void ShowSetting() {
        ViewComponent.ShowSetWindow();
        ViewComponent.UpdateSound(SetManager.Instance.SoundMute);			
       	ViewComponent.UpdateMirrors(SetManager.Instance.UseMirrors);		
		ViewComponent.dropCamera.value=SetManager.Instance.CameraType;	
		ViewComponent.dropControl.value=SetManager.Instance.ControlType;			

    }
}
