using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Passes pointer click, down and up on its GameObject to delegates that receive that GameObject.
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;
    public VoidDelegate onDown;
    public VoidDelegate onUp;

    /// <summary>
    /// The listener already on go, or a new one added to it.
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        return go.GetOrCreateComponent<EventTriggerListener>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null) onClick(gameObject);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null) onDown(gameObject);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null) onUp(gameObject);
    }
}
