/*
 * Spawns pooled AI cars at this transform after a random wait; Spawn adds Time.deltaTime on each
 * call. A trigger collider tracks AI cars still inside it and blocks spawning until all of them
 * have left.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnCar : MonoBehaviour
{
    private float timer;
    private float restime;
    public Way way;

    private bool can = true;

    private List<GameObject> aiList = new List<GameObject>();

    void Awake()
    {
        restime = Random.Range(2f, 3f);
    }

    public void Spawn()
    {
        timer += Time.deltaTime;
        // The timer resets even when the active AI count is already at GameMgr.aiNum. In that case
        // no car appears and the next attempt waits a fresh 2 to 5 seconds.
        if (timer > restime && can)
        {
            if (PoolW.Instance.caraiActive.Count < GameMgr.Instance.aiNum)
            {
                CarAI car = PoolW.Instance.GetAICar();
                car.transform.position = transform.position;
                car.transform.rotation = transform.rotation;
                car.way = way;
                car.BeforeGetObject(); 
            }

            timer = 0;
            restime = Random.Range(2f, 5f);
        }
    }

    /// <summary>
    /// The first AI to enter sets can to false, which stops Spawn until the list empties.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if(col.tag == "AI")
        {
            can = false;
            aiList.Add(col.gameObject);
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.tag == "AI")
        {
            // When the last overlapping AI leaves, spawning resumes after a shorter 1 to 2 second
            // wait.
            aiList.Remove(col.gameObject);
            if (aiList.Count == 0)
            {
                can = true;
                timer = 0;
                restime = Random.Range(1f, 2f);
            }
        }
    }
}
