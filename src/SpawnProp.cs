/*
 * Places a pooled prop, picked at random from three prefab names, at this transform. It does so
 * whenever the timer, advanced by Time.deltaTime on each Spawn call, passes a random limit.
 */
using UnityEngine;

public class SpawnProp : MonoBehaviour
{
    private float restime;
    private float time;

    string[] prefabName = { "Prop0", "Prop1", "Prop2" };

    void Awake()
    {
        restime = Random.Range(5f, 10f);
    }

    public void Spawn()
    {
        time += Time.deltaTime;
        if (time > restime)
        {
            // Random.Range with int arguments excludes the upper bound, so the index is 0, 1 or 2.
            GameObject go =  PoolManager.Instance.GetObject(prefabName[Random.Range(0,3)]);
            go.transform.position = transform.position;
            go.transform.rotation = transform.rotation;
            // Float overload: the next wait is anywhere from 0.3 to 10 seconds.
            restime = Random.Range(0.3f, 10);
            time = 0;
        }
    }

}
