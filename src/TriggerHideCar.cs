/*
 * Removes objects that enter this trigger, by tag. AI cars go back to PoolW and props to
 * PoolManager. AddTime pickups are only deactivated, which lets SpawnTime show them again.
 */
using UnityEngine;

public class TriggerHideCar : MonoBehaviour 
{
    void OnTriggerEnter(Collider col)
    {
        if(col.tag == "AI")
        {
            PoolW.Instance.HideAICar(col.gameObject);
        }
        if(col.tag == "Prop")
        {
            PoolManager.Instance.HideObject(col.gameObject);
        }
        if(col.tag == "AddTime")
        {
            col.gameObject.SetActive(false);
        }
    }
}
