/*
 * Promotion panel that shows a randomly chosen entry and reports its index with the Game3 event.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopularizeView : ViewMono
{
    public Image TGIcon;
    public Image TGXc;
    public int index;
    public Sprite[] icons;
    public Sprite[] xcs;
    public string[] tgNane;
    protected override void Awake()
    {
        base.Awake();
        gameObject.AddComponent<PopularizeViewPresenter>();
    }
    protected override bool HandleButton(GameObject btn)
    {
        // Base handling is not called here, and the click sound plays for every button, whether
        // matched or not.
        switch (btn.name)
        {
            case "btnClose":
                HidePanel();
                break;
            case "btnGame3":
                OnSendMessage.Invoke(ViewEvent.Game3, index);
                break;
        }
        SoundManager.Instance.PlayAudio(MusicName.click);
        return true;
    }
    public override void ShowPanel()
    {
        base.ShowPanel();
        // Random.Range with ints excludes its upper bound, so index falls in 0 to icons.Length-1.
        // icons must not be empty, and xcs and tgNane must be at least as long.
        index = Random.Range(0, icons.Length);
        TGIcon.sprite = icons[index];
        TGXc.sprite = xcs[index];
        TextDict["txtTgName"].text = tgNane[index];
    }
}
