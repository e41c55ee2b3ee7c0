/// <summary>
/// Presenter for the promotion panel. Each ShowPanel call increments tgcount, and the panel shows
/// only while tgcount is at most 3, so the fourth and later calls just raise the counter.
/// </summary>
public class PopularizeViewPresenter : ViewPresenterMono<PopularizeViewPresenter, PopularizeView>
{
    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Game3:
                OpenDownLoad((int) o);
                break;
        }
    }

    private void OpenDownLoad(int index)
    {
        switch (index)
        {
            case 0:
                break;
            case 1:
                break;
            case 2:
                break;
        }
    }

    public override void ShowPanel()
    {
        GameMgr.Instance.tgcount++;
        if (GameMgr.Instance.tgcount > 3)
        {
            return;
        }
        else
        {
            base.ShowPanel();
        }
    }
}
