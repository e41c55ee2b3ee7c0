/*
 * Base for presenters: Awake takes the view and the presenter from the same GameObject, publishes
 * the presenter as the static Instance and subscribes Execute to the view's OnSendMessage.
 */
using UnityEngine;

public class ViewPresenterMono <T,T2>:MonoBehaviour
	where T2:ViewMono{

	/// <summary>
	/// Instance stays null until Awake runs, and a later object of the same type replaces it.
	/// </summary>
	public static T Instance;
    public T2 ViewComponent;
    
    protected virtual void Awake() {
        ViewComponent = gameObject.GetComponent<T2>();
        Instance = gameObject.GetComponent<T>();
        InitPanel();
    }

    protected virtual void Execute(ViewEvent ve,object o){

    }
    
    protected virtual void InitPanel () {
		ViewComponent.OnSendMessage+=Execute;		
	}	
	public virtual void ShowPanel() {
        ViewComponent.ShowPanel();
    }
    public virtual void HidePanel() {
        ViewComponent.HidePanel();
    }
}
