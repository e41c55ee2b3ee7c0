/*
 * Drives one pooled traffic car. GamePlay.Update calls AIUpdate on each active car every frame.
 * The car either drives straight or drives with timed lane changes toward an x position taken from
 * roadWay. Every 0.2 seconds it casts rays ahead and behind, which slow it down or speed it up.
 * BeforeGetObject picks a new random speed, lane-change delay and movement type, and forces
 * straight driving while GameMgr.police is set. On two-way maps, cars in the Left or Two lane are
 * turned 180 degrees.
 */
using UnityEngine;
using System.Collections;

public class CarAI : AI {

    public AIType type;
    public Way way;
    private float[] roadWay;
    public float speed;
    private float timer;
    private float restimer;
    private bool change;
    private Rigidbody rig;
    public Way newWay;
    /// <summary>
    /// Bits for layers 2, 10 and 13, so RayHit's rays only hit colliders on those layers.
    /// </summary>
    private int layerMask = 1 << 2 | 1 << 10 | 1 << 13;
    private GameObject lightRed;
    public GameObject lightYellow;
    private Vector3 dir;
    /// <summary>
    /// Target x for a lane change, set by RandomWay from roadWay; MoveChange steers until the car
    /// is within 0.2 of it.
    /// </summary>
    public float temp;
    public bool addSpeed;
    public bool minSpeed;
    private float t;
    /// <summary>
    /// Setting false makes the rigidbody kinematic and disables this component; setting true undoes
    /// both.
    /// </summary>
    public bool State
    {
        set
        {
            rig.isKinematic = !value;
            enabled = value;
        }
    }
    void Awake()
    {
        // RandomWay indexes entries 0 to 3 of this shared array, so it must hold at least four
        // lane positions.
        roadWay = RoadSetting.Instance.roadWay;
        rig = GetComponent<Rigidbody>();
    }

    void Start()
    {
        if (MapManager.Instance.currentMap.gameWay == Map.GameWay.Two)
        {
            if(way==Way.Left || way == Way.Two)
            {
                transform.eulerAngles = new Vector3(0, 180, 0);
            }
            else
            {
                transform.eulerAngles = new Vector3(0, 0, 0);
            }
        }
    }

    public void AIUpdate()
    {
        switch (type)
        {
            case AIType.Vertical:
                MoveVertical();
                break;
            case AIType.Chanage:
                MoveChange();
                break;
        }
        // Rays are cast only after 0.2 seconds have built up, about five times a second, not every
        // frame.
        t += Time.deltaTime;
        if(t>0.2f)
        {
            t = 0;
            RayHit();
        }
        // Both flags can be set at once and then cancel out; each one changes speed by 10 per
        // second.
        if(addSpeed)
        {
            speed += Time.deltaTime*10;
        }
        if(minSpeed)
        {
            speed -= Time.deltaTime * 10;
        }
    }
    public void BeforeGetObject()
    {
        // The float Range includes both ends, so aiSpeed 20 gives a speed from 20 to 30.
        speed = Random.Range(GameMgr.Instance.aiSpeed, GameMgr.Instance.aiSpeed + 10f);
        // The int Range excludes its maximum, so the first lane change comes after 6 to 9 whole
        // seconds.
        restimer = Random.Range(6,10);
        timer = 0;
        int id = Random.Range(0,2);
        switch (id)
        {
            case 1:
                type = AIType.Chanage;
                break;
            case 0:
                type = AIType.Vertical;
                break;
        }
        // Police mode overrides the random pick, so no car changes lanes.
        if(GameMgr.Instance.police)
        {
            type = AIType.Vertical;
        }
        if (MapManager.Instance.currentMap.gameWay == Map.GameWay.Two)
        {
            if (way == Way.Left || way == Way.Two)
            {
                transform.eulerAngles = new Vector3(0, 180, 0);
            }
            else
            {
                transform.eulerAngles = new Vector3(0, 0, 0);
            }
        }
    }

    void MoveVertical()
    {
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
    }

    void MoveChange()
    {
        timer += Time.deltaTime;
        if (timer >=restimer)
        {
            change = true;
            // A huge limit stops the timer from firing again mid-change; once the car is aligned
            // it is reset to 3 or 4 seconds.
            restimer = 10000;
            RandomWay();
        }
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
        if (change)
        {
            // The car slides sideways at 0.25 per second until it is within 0.2 of temp. For
            // example, x 1.0 heading to temp 0.5 stops near 0.7 after about 1.2 seconds.
            if (transform.position.x - temp >= 0.2f)
            {
                transform.Translate(-transform.right * Time.deltaTime * 0.25f);
            }
            else if (transform.position.x - temp < -0.2f)
            {
                transform.Translate(transform.right * Time.deltaTime * 0.25f);
            }
            else
            {
                change = false;
                timer = 0;
                restimer = Random.Range(3,5);
            }
        }
    }

    void RandomWay()
    {
        // On two-way maps a car only switches inside its own pair: Left or Two go to One or Two,
        // and Three or Foure go to Three or Foure.
        if (MapManager.Instance.currentMap.gameWay == Map.GameWay.Two)
        {
            int id = Random.Range(0, 2);
            if (way == Way.Left || way == Way.Two)
            {
                switch (id)
                {
                    case 0:
                        way = Way.One;
                        temp = roadWay[0];
                        break;
                    case 1:
                        way = Way.Two;
                        temp = roadWay[1];
                        break;
                }
            }
            else if (way == Way.Three || way == Way.Foure)
            {
                switch (id)
                {
                    case 0:
                        way = Way.Three;
                        temp = roadWay[2];
                        break;
                    case 1:
                        way = Way.Foure;
                        temp = roadWay[3];
                        break;
                }
            }
        }
        else
        {
            // The id indexes roadWay directly, so lane One uses roadWay[0] and Foure uses
            // roadWay[3].
            int id = Random.Range(0, 4);
            switch (id)
            {
                case 0:
                    way = Way.One;
                    break;
                case 1:
                    way = Way.Two;
                    break;
                case 2:
                    way = Way.Three;
                    break;
                case 3:
                    way = Way.Foure;
                    break;
            }
            temp = roadWay[id];
        }
    }

    void OnCollisionEnter(Collision col)
    {
        if(col.gameObject.tag=="Player")
        {
            // When the player hits the car, it is shoved forward along world z at 15.
            rig.velocity = Vector3.forward * 15;
        }
    }

    public void YellowLight()
    {
        StartCoroutine(Yellow());
    }

    IEnumerator Yellow()
    {
        // The yellow light blinks four times, 0.1 seconds on and 0.1 seconds off, about 0.8
        // seconds in all.
        for (int i = 0; i < 4; i++)
        {
            lightYellow.SetActive(true);
            yield return new WaitForSeconds(0.1f);
            lightYellow.SetActive(false);
            yield return new WaitForSeconds(0.1f);
        }
    }

    void RayHit()
    {
        RaycastHit hit;
        // A hit within 10 units ahead sets minSpeed and a hit within 10 behind sets addSpeed, so
        // the car backs off from what is in front and pulls away from what follows.
        if (Physics.Raycast(transform.position, transform.forward, out hit, 10, layerMask))
        {
            minSpeed = true;
        }
        else
        {
            minSpeed = false;
        }
        if (Physics.Raycast(transform.position, -transform.forward, out hit, 10, layerMask))
        {
            addSpeed = true;
        }
        else
        {
            addSpeed = false;
        }
    }
}
