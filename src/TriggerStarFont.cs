using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Trigger in front of the player's vehicle. Check tells whether an AI car is inside it, so that a
/// hit on that car is head-on rather than a side touch.
/// </summary>
public class TriggerStarFont : MonoBehaviour
{
    List<GameObject> cars = new List<GameObject>();

    void Update()
    {
        // A car hidden while inside (the crashed one taken away on continue) sends no exit.
        cars.RemoveAll(c => c == null || !c.activeInHierarchy);
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "AI" && !cars.Contains(col.gameObject))
        {
            cars.Add(col.gameObject);
        }
    }

    void OnTriggerExit(Collider col)
    {
        cars.Remove(col.gameObject);
    }

    public bool Check(GameObject car)
    {
        return cars.Contains(car);
    }
}
