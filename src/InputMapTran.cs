/*
 * Lets a pointer drag move this object with momentum. Each drag sets a velocity from the pointer
 * movement. Update decays that velocity, moves the object, and clamps its local position inside
 * the imgx–imgX and imgy–imgY bounds.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InputMapTran : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IDragHandler
{

    public float speed;

    private Vector3 dir;
    private Vector2 lastPos;
    private bool up = false;
    public float imgX, imgx,imgY,imgy;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Each frame pulls the velocity part of the way toward zero, so motion eases to a stop
        // after the drag ends.
        dir = Vector3.Lerp(dir, Vector3.zero, Time.deltaTime);
        transform.Translate(dir * Time.deltaTime * speed);
        Vector3 v3 = transform.localPosition;
        if (v3.x > imgX) {
            v3.x = imgX;
        }
        if (v3.x < imgx) {
            v3.x = imgx;
        }
        if (v3.y > imgY) {
            v3.y = imgY;
        }
        if (v3.y < imgy) {
            v3.y = imgy;
        }
        transform.localPosition = v3;
    }

    public void OnPointerDown(PointerEventData eventData) {
        // Storing the press position makes the first drag delta start from here.
        lastPos = eventData.position;
    }

    public void OnPointerUp(PointerEventData eventData) {
    }

    public void OnDrag(PointerEventData eventData) {
        // The velocity is the pointer movement since the last event, not an accumulated total.
        dir = eventData.position - lastPos;
        lastPos = eventData.position;
    }
}
