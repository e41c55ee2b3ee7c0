/*
 * Registers this object with GameMgr as triggerScoreCar. It plays the clip and calls ShowPass with
 * the car's x when an AI car leaves the trigger, while currentSpeed is at least 80 and the game is
 * not over.
 */
using UnityEngine;

public class TriggerScore : MonoBehaviour 
{
    AudioSource audioSource;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        GameMgr.Instance.triggerScoreCar = gameObject;
        // Loaded through ResManager and cast with as, so a non-clip asset leaves clip null.
        audioSource.clip = ResManager.Instance.LoadPrefab("Audio/CC") as AudioClip;
    }

    void OnTriggerExit(Collider col)
    {
        if(col.tag == "AI" && GameMgr.Instance.currentSpeed >= 80 && !GameMgr.Instance.over)
        {
            GameMgr.Instance.ShowPass(col.transform.position.x);
            audioSource.Play();
        }
    }

    
}
