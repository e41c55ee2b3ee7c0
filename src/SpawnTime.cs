/*
 * Keeps one AddTime pickup, created and hidden in Start. After restartime seconds, if the pickup
 * is not active, it shows it at a random lane x from RoadSetting.roadWay and at this object's y
 * and z.
 */
using UnityEngine;

public class SpawnTime : MonoBehaviour
{
    private float timer;
    private float restartime = 5;
    [SerializeField]
    private GameObject addTime;
    [HideInInspector]
    public GameObject go;

    private float[] roadWay;
    private Vector3 pos;

    void Awake()
    {

    }

    void Start()
    {
        go = Instantiate(addTime);
        go.SetActive(false);
        // This read relies on RoadSetting's Awake having run first.
        roadWay = RoadSetting.Instance.roadWay;
    }

	void Update () 
    {
        timer += Time.deltaTime;
        // The timer keeps growing while the pickup is shown, so once it is hidden it can reappear
        // on the next frame.
        if(timer > restartime &&  !go.activeSelf)
        {
            // Indices 0 to 3 only, so roadWay needs at least four entries.
            pos.x = roadWay[Random.Range(0,4)];
            pos.y = transform.position.y;
            pos.z = transform.position.z;
            go.SetActive(true);
            go.transform.position = pos;
            timer = 0;
        }
	}
}
