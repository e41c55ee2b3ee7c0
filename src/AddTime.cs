/*
 * Trigger zone that sets GameMgr.addTime and turns the info background green while any collider is
 * inside, and clears both when it leaves.
 */
using UnityEngine;

public class AddTime : MonoBehaviour {

    void OnTriggerEnter(Collider col)
    {
        GameMgr.Instance.addTime = true;
        GameInfoViewPresenter.Instance.SetImgColorBgColor(Color.green);
    }

    void OnTriggerExit(Collider col)
    {
        GameMgr.Instance.addTime = false;
        GameInfoViewPresenter.Instance.SetImgColorBgColor(Color.white);
    }

    void Update()
    {
        // This goes negative once the zone is more than 50 units behind the player's car.
        if(transform.position.z - GameMgr.Instance.lineCarControl.transform.position.z <-50)
        {
            gameObject.SetActive(false);
        }
    }
}
