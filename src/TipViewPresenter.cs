/*
 * Shows a message by hiding the tip panel, replaying its animation, setting the text and then
 * showing it again.
 */
using UnityEngine;

public class TipViewPresenter : ViewPresenterMono<TipViewPresenter , TipView>
{
    //提示
	public void UpdateTipMessage(string message){
		HidePanel();
		UIAnimation.Instance.TipViewAni(ViewComponent.ui);
		ViewComponent.UpdateTipMess(message);
		ShowPanel();
		
	}
}
