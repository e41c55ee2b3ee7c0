/*
 * Presenter for the share panel. ShowPanelAndMore shows the panel, then hides its yes/no part.
 * Execute accepts only Game1 and Game2 and throws for any other event before the click sound
 * plays.
 */
using System;

public class ShareViewPresenter : ViewPresenterMono<ShareViewPresenter, ShareView>
{
    public void ShowPanelAndMore()
    {
        ShowPanel();
        ViewComponent.HideYesNo();
    }

    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Game1:

                break;
            case ViewEvent.Game2:

                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        SoundManager.Instance.PlayAudio(MusicName.click);
    }
}
