using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoliceCar : MonoBehaviour {
    public Transform road;
    public Transform body;
    public Transform Wheel1;
    public Transform Wheel2;
    public Transform BlueLight;
    public Transform RedLight;
    public Transform[] roadWays;

    public float speed;
    public float angle;
    public float angleSpeed;
    public float gotoRoad;
    public int roadId;

    private bool b;
    private bool change;
    float t;
    Quaternion target;
    public LineCarControl player;
    float steer;
    int firstLane;
    public AudioSource audio;
    RaycastHit[] hit=new RaycastHit[4];
    float dis;
    float d=10;

    int layerMask = 1 << 2 | 1 << 10 | 1 << 13;

    /// <summary>
    /// firstLane is the first lane ChooseLane considers. On two-way maps it skips lanes 0 and 1,
    /// the oncoming ones.
    /// </summary>
    void Start () {
        if (MapManager.Instance.currentMap.gameWay == Map.GameWay.Two)
        {
            firstLane = 2;
        }
        else
        {
            firstLane = 0;
        }
        audio.Play();
	}
	
	// Update is called once per frame
	void Update () {
        // Once more than d ahead of the player, speed eases toward the player's speed converted to
        // m/s (0.277 is about 1/3.6) minus 2. Setting d to 0 keeps it in this branch until it
        // falls back behind the player.
        if (transform.position.z > player.transform.position.z + d)
        {
            speed = Mathf.Lerp(speed, GameMgr.Instance.lineCarControl.CurrentSpeed * 0.277f-2, Time.deltaTime);
            d = 0;
        }
        else
        {
            d = 10;
            speed += Time.deltaTime * 5;
            Vector3 roadPos = transform.position;
            // Only road's z follows, 2 units behind the car. Its x stays fixed.
            roadPos.x = road.position.x;
            roadPos.z = transform.position.z - 2;
            road.position = roadPos;
            t += Time.deltaTime;
            if (t > 0.2f)
            {
                t = 0;
                RayHit();
            }
        }
        ChooseLane();
        Move();
	}

    /// <summary>
    /// Picks the lane from firstLane upward whose forward ray hit farthest, meaning the emptiest
    /// lane. A lane that hit nothing counts the ray's full 1000. Ties go to the lower index.
    /// </summary>
    int ChooseLane()
    {
        // hit must have at least as many entries as roadWays, and both must have more entries than
        // firstLane.
        float s = hit[firstLane].distance;
        int key = firstLane;
        for (int i = firstLane; i < hit.Length; i++)
        {
            if (hit[i].distance> s)
            {
                s = hit[i].distance;
                key = i;
            }
        }
        gotoRoad = roadWays[key].position.x;
        dis = hit[key].distance;
        roadId = key;
        return key;
    }
    void Move()
    {
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
        Wheel1.transform.Rotate(Vector3.right, speed);
        Wheel2.transform.Rotate(Vector3.right, speed);
        BlueLight.transform.Rotate(Vector3.up, 10);
        RedLight.transform.Rotate(Vector3.up, 10);

        // Far behind, it steers toward the chosen free lane at a fixed 5 units per second. Within
        // 20 units it tracks the player's x instead, at a rate scaled by speed.
        if (transform.position.z<player.transform.position.z+20)
        {
            if (transform.position.x - gotoRoad >= 0.2f)
            {
                transform.Translate(-transform.right * Time.deltaTime * 5);
                steer = -1;
            }
            else if (transform.position.x - gotoRoad <= -0.2f)
            {
                transform.Translate(transform.right * Time.deltaTime * 5);
                steer = 1;
            }
            else
            {
                steer = 0;
            }
        }
        else
        {
            if (transform.position.x-player.transform.position.x>=0.2f)
            {
                transform.Translate(-transform.right * Time.deltaTime * speed*0.1f);
                steer = Mathf.Lerp(steer, -1f, Time.deltaTime * 2f);
            }
            else if (transform.position.x - player.transform.position.x <= -0.2f)
            {
                transform.Translate(transform.right * Time.deltaTime * speed * 0.1f);
                steer = Mathf.Lerp(steer, 1, Time.deltaTime * 2);
            }
            else
            {
                steer = Mathf.Lerp(steer, 0, Time.deltaTime * 2);
            }
        }
        // steer runs from -1 to 1, so the body leans at most angle degrees either way.
        target = Quaternion.Euler(0, steer * angle, 0);
        body.rotation = Quaternion.Lerp(body.rotation, target, Time.deltaTime * angleSpeed);
    }

    void RayHit()
    {
        for (int i = 0; i < roadWays.Length; i++)
        {
            // On a miss, Physics.Raycast leaves hit[i] default with distance 0, so the lane is given
            // the ray's full length and counts as clear in ChooseLane.
            if (Physics.Raycast(roadWays[i].position, Vector3.forward, out hit[i], 1000, layerMask))
            {
                Debug.DrawRay(roadWays[i].position, Vector3.forward * hit[i].distance, Color.red);
            }
            else
            {
                hit[i].distance = 1000;
            }
        }
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "AI")
        {
        }
    }

    IEnumerator HideCar(GameObject go)
    {
        go.SetActive(false);
        yield return new WaitForSeconds(.2f);
        go.SetActive(true);
        yield return new WaitForSeconds(.2f);
        go.SetActive(false);
        yield return new WaitForSeconds(.2f);
        go.SetActive(true);
        yield return new WaitForSeconds(.2f); ;
        PoolW.Instance.HideAICar(go);
    }
}
