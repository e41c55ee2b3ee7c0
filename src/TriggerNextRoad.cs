/*
 * When the Player enters this trigger, RoadSetting moves its next road segment.
 */
using UnityEngine;

public class TriggerNextRoad : MonoBehaviour 
{
    void OnTriggerEnter(Collider col)
    {
        if(col.tag == "Player")
        {
            RoadSetting.Instance.SetNextRoad();
        }
    }
}
