using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pool of the AI traffic cars. Cars of a scene that was unloaded are dropped before use.
/// </summary>
public class PoolW : Single<PoolW>
{
    /// <summary>
    /// Prefabs loaded through ResManager, one picked at random for each new car.
    /// </summary>
    string[] carPaths = { "AI/Car0", "AI/Car1", "AI/Car2", "AI/Car3" };
    List<CarAI> active = new List<CarAI>();
    List<CarAI> hidden = new List<CarAI>();

    /// <summary>
    /// The cars on the road, ticked by GamePlay and counted against GameMgr.aiNum.
    /// </summary>
    public List<CarAI> caraiActive
    {
        get
        {
            active.RemoveAll(c => c == null);
            return active;
        }
    }

    public CarAI GetAICar()
    {
        hidden.RemoveAll(c => c == null);
        CarAI car;
        if (hidden.Count > 0)
        {
            car = hidden[0];
            hidden.RemoveAt(0);
            car.gameObject.SetActive(true);
        }
        else
        {
            GameObject prefab = ResManager.Instance.LoadPrefab(carPaths[Random.Range(0, carPaths.Length)]) as GameObject;
            car = Object.Instantiate(prefab).GetComponent<CarAI>();
        }
        caraiActive.Add(car);
        return car;
    }

    public void HideAICar(GameObject go)
    {
        CarAI car = go.GetComponent<CarAI>();
        go.SetActive(false);
        if (caraiActive.Remove(car))
        {
            hidden.Add(car);
        }
    }
}
