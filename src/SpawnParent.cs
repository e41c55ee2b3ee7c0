/*
 * Gathers the SpawnCar and SpawnProp components on this object and its children in Awake. SpawnCar
 * and SpawnProp then forward one call to each of them, so a single caller ticks every spawner.
 */
using UnityEngine;

public class SpawnParent : MonoBehaviour
{
    [HideInInspector]
    public GameObject play;
    SpawnCar[] spawnCars;
    SpawnProp[] spawnProp;

    void Awake()
    {
        spawnCars = transform.GetComponentsInChildren<SpawnCar>();
        spawnProp = transform.GetComponentsInChildren<SpawnProp>();
    }

    public void SpawnCar()
    {
        for (int i = 0; i < spawnCars.Length; i++)
        {
            spawnCars[i].Spawn();
        }
    }

    public void SpawnProp()
    {
        for (int i = 0; i < spawnProp.Length; i++)
        {
            spawnProp[i].Spawn();
        }
    }
}
