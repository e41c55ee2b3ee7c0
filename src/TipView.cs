/*
 * Single-message tip panel: Awake caches the view object's RectTransform and attaches a
 * TipViewPresenter. UpdateTipMess writes into the child Text named txtMessage.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipView : ViewMono
{

    public const string txtMessage = "txtMessage";

    [HideInInspector]
    public RectTransform ui;

    protected override void Awake()
    {
        base.Awake();
        ui = ViewObject.GetComponent<RectTransform>();
        gameObject.AddComponent<TipViewPresenter>();

    }

    public void UpdateTipMess(string message)
    {
        TextDict[txtMessage].text = message;
    }
}
