/*
 * Recycles a ring of road segments. Each SetNextRoad call moves the segment at currentRoad along
 * local z by distance, then advances currentRoad and wraps it to 0 after the last segment.
 * Instance is set in Awake, so other scripts can reach it only after this object has awoken.
 */
using UnityEngine;

public class RoadSetting : MonoBehaviour 
{
    public static RoadSetting Instance;

    public GameObject[] roads;

    public float[] roadWay;

    private int currentRoad;
    private float temp;
    public float distance;
    private GameObject map1,map2;

    private Vector3 v;

    public bool b;

    void Awake()
    {
        Instance = this;
        v = Vector3.zero;
    }

    public void SetNextRoad()
    {
        // With more than four segments, all are switched on first. Then the segment being moved
        // and the one before it are switched off. At index 0 of 6, that hides segments 0 and 5.
        if (roads.Length > 4)
        {
            for (int i = 0; i < roads.Length; i++)
            {
                roads[i].gameObject.SetActive(true);
            }

            roads[currentRoad].gameObject.SetActive(false);

            if (currentRoad - 1 < 0)
            {
                roads[roads.Length - 1].gameObject.SetActive(false);
            }
            else
            {
                roads[currentRoad - 1].gameObject.SetActive(false);
            }
        }

        // b picks the direction. v's x and y stay zero from Awake, so the moved segment also lands
        // at local x = 0, y = 0.
        if (b)
        {
            v.z = roads[currentRoad].transform.localPosition.z - distance;
        }
        else
        {
            v.z = roads[currentRoad].transform.localPosition.z + distance;
        }
        roads[currentRoad].transform.localPosition = v;
        currentRoad++;
        if (currentRoad > roads.Length - 1)
        {
            currentRoad = 0;
        }
    }
    
}
