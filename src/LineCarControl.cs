/*
 * Moves a player car or motorbike along the track each frame through Move, which callers drive
 * with steer, accel and brake input. Move turns the steering wheel or handlebar and the camera,
 * changes speed from the pedals or nitro, and translates the transform forward and sideways. It
 * then tilts the body, eases the camera offset, and updates revs, gear and the dashboard needles,
 * in that order. Awake sets the object up for driving, or for display only when the Garage scene
 * is active. Collisions with AI-tagged objects can end the game through GameMgr.Instance.over, and
 * walls slow the car and play a scrape sound.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.SceneManagement;


public class LineCarControl : MonoBehaviour
{
    /// <summary>
    /// Switches on the motorbike paths: handlebar rotation, camera lean and shake, flame particle
    /// emission, and a different wall sound.
    /// </summary>
    public bool isMoto = false;
    [HideInInspector]
    public GameObject carLight;
    public GameObject backCamera;

    //获取引用
    [HideInInspector]
    public TriggerStarFont tsf;
    [HideInInspector]
    public LineCarAudio lineCarAudio;
    [HideInInspector]
    public Rigidbody rigi;
    [HideInInspector]
    public Collider collider;

    public Transform cameraTransform;
    public Transform cameraFollow1;
    public Transform cameraFollow2;
    public Transform cameraFollow3;

    //控制相机抖动
    public Transform cameraContnier;

    public Transform shadow;

    private GameObject garageLight;

    public Transform Body;
    [SerializeField]
    private GameObject hand;
    public GameObject rearLight;
    //轮胎
    [SerializeField]
    private Transform[] wheelMesh;
    //轮胎转向
    public float maxSteerAngle = 45f;
    Vector3 v1 = new Vector3(0, 0, 0.01f);
    Vector3 v2 = new Vector3(0, 0, -0.01f);
    [SerializeField]
    private Transform steeringWheel;//方向盘
    public float steery;

    //方向套角度
    public Transform speedPointer;
    public Transform gearPointer;
    //转速套角
    private float gear1AngleZ = 96.5f;
    private float gear2AngleZ = 62.5f;
    private float gear3AngleZ = 28.5f;
    private float gear4AngleZ = -4.5f;
    private float gear5AngleZ = -38.5f;

    [HideInInspector]
    public AudioSource fullAudioSource;
    [HideInInspector]
    public AudioSource zqAudioSource;
    public AudioClip zqClip;

    public GameObject flame;
    public ParticleSystem ps;
    public ParticleSystem.EmissionModule em;
    public ParticleSystem.MinMaxCurve mc;

    public GameObject[] star;

    /// <summary>
    /// Held in metres per second, while MaxSpeed and CurrentSpeed are in km/h; for example, a speed
    /// of 10 reads as 36.
    /// </summary>
    private float speed;
    [HideInInspector]
    public float Brake;
    [HideInInspector]
    public float Acc;
    [HideInInspector]
    public float Fuel;
    [HideInInspector]
    public float MaxSpeed;

    [HideInInspector]
    public bool start;

    //获取速度
    public float CurrentSpeed
    {
        get { return speed * 3.6f; }
    }


    /// <summary>
    /// 初始化
    /// </summary>
    void Awake()
    {
        lineCarAudio = GetComponent<LineCarAudio>();
        // Keeps the needle's rest angle, because SetPointerAngle adds the speed offset to this
        // base every frame.
        speedPointerAngleZ = speedPointer.localEulerAngles.z;

        // Adds two sources at runtime, one for the nitro clip and one for the wall scrape clip.
        fullAudioSource = gameObject.AddComponent<AudioSource>();
        zqAudioSource = gameObject.AddComponent<AudioSource>();

        rigi = GetComponent<Rigidbody>();
        collider = GetComponent<Collider>();

        // Outside the garage the lights start off and the engine audio is started. In the garage
        // the camera shake container, shadow, particles and scrape audio are switched off.
        if (SceneManager.GetActiveScene().name != "Garage")
        {
            //获取车灯
            garageLight = transform.FindChild("Light").gameObject;
            garageLight.SetActive(false);

            carLight = transform.FindChild("Body/CarLight").gameObject;
            carLight.gameObject.SetActive(false);

            //播放引擎
            lineCarAudio.SetUpEngineAudioSource(lineCarAudio.AudioClip);
            lineCarAudio.enabled = true;
            lineCarAudio.source.enabled = true;

            //开启补光灯
            if (hand)
            {
                hand.SetActive(true);
            }

        }
        else
        {
            zqAudioSource.enabled = false;
            cameraContnier.gameObject.SetActive(false);
            if (shadow)
            {
                shadow.gameObject.SetActive(false);
            }
            if (hand)
            {
                hand.SetActive(false);
            }
            if (ps)
            {
                ps.gameObject.SetActive(false);
            }
        }
    }

    void Start()
    {
        zqAudioSource.clip = zqClip;
        fullAudioSource.clip = ResManager.Instance.LoadPrefab(
            SoundManager.Instance.ResDir + MusicName.dq) as AudioClip;
        fullAudioSource.playOnAwake = false;

        //漂移时车身的移动速度
        if (isMoto)
        {
            // Xspeed scales the sideways drift in Move. The motorbike also caches the emission
            // module so that the flame rate can be changed when nitro runs out.
            Xspeed = 25;
            em = ps.emission;
        }
        else
        {
            Xspeed = 25;
        }

        //重置body位置
        Body.transform.localPosition = Vector3.zero;     
    }


    #region config
    /// <summary>
    /// With 5 gears, GearChanging keeps m_GearNum in 0..4, and each gear covers one fifth of the
    /// CurrentSpeed/MaxSpeed ratio.
    /// </summary>
    static int NoOfGears = 5;

    #endregion

    public int m_GearNum;
    private float m_GearFactor;
    private float speedPointerAngleZ;
    private float gearPointerAngleZ;
    public float Revs;//转速

    //发生撞车碰撞的时候，
    private float overZ;
    /// <summary>
    /// Time since the last scrape sound while the car stays against a wall.
    /// </summary>
    private float timer;

    //用了氮气的标记
    [HideInInspector]
    public bool useFull;
    //撞击后车身的运动控制
    public float bodyRotationY;
    public float bodyRotationX;
    public float bodyRotationZ;
    public float bodyRotationSpeed;
    public float pitch;
    ////相机移动速度
    public float camerZ;

    /// <summary>
    /// Weight of the body pitch: 1 while any pedal or nitro is active, 0 while coasting.
    /// </summary>
    private float f;

    private Quaternion target;

    //控制换手动时的方向盘角度变化
    private Quaternion wheelTarget;
    public bool wheelControl = false;
    public int Xspeed = 0;
    /// <summary>
    /// 1 while nitro is active; added into f so the body keeps its pitch.
    /// </summary>
    private int full;
    public float motoX=0;
    public float motoY=0;
    public float motoZ=0;

    /// <summary>
    /// Called once per frame. Nitro is checked before the pedals and overrides them. The pedal
    /// branches test accel for exactly 0 or 1, so an accel of 0.5 matches none of them and leaves
    /// speed unchanged that frame.
    /// </summary>
    public void Move(float steer, float accel, int brake)
    {
        Vector3 v, bodyPosition;
        int i;
        steer = Mathf.Clamp(steer, -1, 1);
        accel = Mathf.Clamp(accel, 0, 1);

        // Without wheelControl the wheel is set directly from the car's rotation. With it, the
        // wheel eases toward a body-relative target at deltaTime*5.
        if (!wheelControl)
        {
            //转弯，转方向盘
            if (isMoto)
            {
                steeringWheel.rotation = this.transform.rotation *Quaternion.Euler(motoX, motoY, (steer * maxSteerAngle) + motoZ);
                //重置摄影机位置
                v.y = v.z = 0;
                //倾斜
                v.x = Mathf.Lerp(cameraTransform.localPosition.x, steer * 0.12f, Time.deltaTime * 10);
                cameraTransform.localPosition = v;
                cameraTransform.localRotation = Quaternion.Lerp(cameraTransform.localRotation, Quaternion.Euler(0, 0, -steer * 8), Time.deltaTime * 2);
                cameraContnier.localPosition = Vector3.zero + UnityEngine.Random.insideUnitSphere * speed * 0.000025f;
            }
            else
            {
                steeringWheel.rotation = this.transform.rotation * Quaternion.Euler(21f, steery, steer * maxSteerAngle * -1);
            }
        }
        else
        {
            //控制手动方向盘
            wheelTarget = Body.transform.rotation * Quaternion.Euler(21f, 0f, steer * maxSteerAngle * -1);
            steeringWheel.localRotation = Quaternion.Lerp(steeringWheel.localRotation, wheelTarget, Time.deltaTime * 5);
        }

        // Nitro raises speed by 10 per second and drains Fuel by 1 per second. The MaxSpeed clamp
        // further down still applies.
        if (useFull)
        {
            speed += Time.deltaTime * 10;
            Fuel -= Time.deltaTime;

            //车身的变换
            bodyRotationX = bodyRotationX > 0 ? -bodyRotationX : bodyRotationX;
            camerZ = camerZ > 0 ? camerZ : -camerZ;
            full = 1;

            if (Fuel <= 0)
            {
                //限制车最大速度
                MaxSpeed -= 20;
                useFull = false;
                fullAudioSource.Stop();
                full = 0;
                ///车身的变换
                bodyRotationX = bodyRotationX > 0 ? bodyRotationX : -bodyRotationX;
                if (isMoto)
                {
                    mc.constantMax = 20;
                    mc.constantMin = 20;
                    em.rate = mc;
                    flame.SetActive(false);
                }
                else
                {
                    flame.transform.localPosition = new Vector3(0, 0, 0.4f);
                }
            }
        }
        else if (accel == 1 && brake == 0)
        {//按下加速键

            speed += Time.deltaTime * Acc;
            //车身的变换
            bodyRotationX = bodyRotationX > 0 ? -bodyRotationX : bodyRotationX;
            //引擎根据车速变换音调
            lineCarAudio.p = Mathf.Lerp(lineCarAudio.p, pitch, Time.deltaTime * 10);
            camerZ = camerZ > 0 ? camerZ : -camerZ;
        }
        else if (accel == 0 && brake == 1)
        {
            //按下刹车键
            speed -= Time.deltaTime * Brake;
            bodyRotationX = bodyRotationX > 0 ? -bodyRotationX : bodyRotationX;
            lineCarAudio.p = Mathf.Lerp(lineCarAudio.p, 0, Time.deltaTime * 10);
            camerZ = (camerZ > 0 ? -camerZ : camerZ);
        }
        else if (accel == 0 && brake == 0)
        {//啥也不做

            speed -= Time.deltaTime * 2;
            bodyRotationX = bodyRotationX > 0 ? -bodyRotationX : bodyRotationX;
            lineCarAudio.p = Mathf.Lerp(lineCarAudio.p, 0, Time.deltaTime * 10);
            camerZ = camerZ > 0 ? -camerZ : camerZ;
        }
        else if (accel == 1 && brake == 1)
        {
            //刹车
            speed -= Time.deltaTime * Brake;
            bodyRotationX = bodyRotationX > 0 ? bodyRotationX : -bodyRotationX;
            lineCarAudio.p = Mathf.Lerp(lineCarAudio.p, 0, Time.deltaTime * 10);
            camerZ = camerZ > 0 ? camerZ : -camerZ;
        }

        // Clamped so that pressing both pedals, or nitro with a pedal, still gives a weight of 1.
        f = accel + brake + full;
        f = Mathf.Clamp(f, 0, 1);

        //发生碰撞车游戏结束的时候
        if (GameMgr.Instance.over == true)
        {

            overZ += Time.deltaTime * 20;
            v.x = v.y = 0;
            v.z = -overZ;
            Body.localPosition = v;

            speed = Mathf.Lerp(speed, 0, Time.deltaTime * 5);

            transform.Translate(Vector3.forward * Time.deltaTime * speed);
        }
        else
        {

            //控制速度在范围内
            if (speed * 3.6f >= MaxSpeed)
            {
                speed = MaxSpeed * 0.27778f;
            }
            if (speed < 7.77778f)
            {
                speed = 7.77778f;
            }

            // With camera index 0, forward motion is scaled by Acos: steer 0 gives about 1.57, and
            // steer ±1 gives acos(0.279), about 1.29. Other cameras move at plain speed and spin
            // each wheel by speed degrees per frame.
            if (GameMgr.Instance.currentCameraParentIndex == 0)
            {
                transform.Translate(Vector3.forward * Time.deltaTime * speed * Mathf.Acos(6.28f * (16 * steer / 360)));
            }
            else
            {
                transform.Translate(Vector3.forward * Time.deltaTime * speed);
                for (i = 0; i < wheelMesh.Length; i++)
                {
                    wheelMesh[i].Rotate(Vector3.right * speed);
                }
            }

            //转弯平行移动
            transform.Translate(Vector3.right * Time.deltaTime * speed * Mathf.Asin(6.28f * (Xspeed * steer / 360)));

            //车身的旋转
            target = Quaternion.Euler(bodyRotationX * f, bodyRotationY * steer, bodyRotationZ * steer);
            Body.rotation = Quaternion.Lerp(Body.rotation, target, Time.deltaTime * bodyRotationSpeed);


            //镜头的变换
            bodyPosition.x = bodyPosition.y = 0;
            bodyPosition.z = camerZ;
            cameraFollow1.localPosition = Vector3.Lerp(cameraFollow1.localPosition, bodyPosition, Time.deltaTime * 10);

        }

        //转速
        CalculateRevs();
        //换挡
        GearChanging();

        //设置指针动态效果
        SetPointerAngle();
    }


    /// <summary>
    /// 设置指针角度
    /// </summary>
    void SetPointerAngle()
    {
        // The speed needle turns 180 degrees over the full range, so half of MaxSpeed adds 90
        // degrees. Gear 0 eases from 131 with 1 minus the factor, the reverse direction of the
        // other gears.
        Vector3 temp, q;
        Vector3 old = speedPointer.localEulerAngles;
        temp.x = old.x;
        temp.y = speedPointer.localEulerAngles.y;
        temp.z = speedPointerAngleZ + ((this.CurrentSpeed / this.MaxSpeed) * 180);
        speedPointer.localEulerAngles = temp;

        //档位
        if (m_GearNum == 0)
        {
            gearPointerAngleZ = Mathf.Lerp(131f, -70f, 1 - m_GearFactor);
        }
        else if (m_GearNum == 1)
        {
            gearPointerAngleZ = Mathf.Lerp(gear1AngleZ, -70, m_GearFactor);
        }
        else if (m_GearNum == 2)
        {
            gearPointerAngleZ = Mathf.Lerp(gear2AngleZ, -70, m_GearFactor);
        }
        else if (m_GearNum == 3)
        {
            gearPointerAngleZ = Mathf.Lerp(gear3AngleZ, -70, m_GearFactor);
        }
        else if (m_GearNum == 4)
        {
            gearPointerAngleZ = Mathf.Lerp(gear4AngleZ, -70, m_GearFactor);
        }
        else if (m_GearNum == 5)
        {
            gearPointerAngleZ = Mathf.Lerp(gear5AngleZ, -70, m_GearFactor);
        }

        q.x = q.y = 0;
        q.z = gearPointerAngleZ;
        gearPointer.transform.localEulerAngles = q;

    }

    /// <summary>
    /// 换档
    /// </summary>
    public void GearChanging()
    {
        // In gear 1 the limits are 0.2 and 0.4, so a ratio of 0.45 shifts up to gear 2. At most
        // one step is taken per direction per call.
        float f = Mathf.Abs(CurrentSpeed / MaxSpeed);
        float upgearlimit = (1 / (float)NoOfGears) * (m_GearNum + 1);
        float downgearlimit = (1 / (float)NoOfGears) * m_GearNum;

        if (m_GearNum > 0 && f < downgearlimit)
        {
            m_GearNum--;
        }

        if (m_GearNum < (NoOfGears - 1) && f > upgearlimit)
        {
            m_GearNum++;
        }
    }
    /// <summary>
    /// Ease-out curve: 0.5 maps to 0.75.
    /// </summary>
    private static float CurveFactor(float factor)
    {
        return 1 - (1 - factor) * (1 - factor);
    }

    //Unlerp is almost identical to Lerp
    public static float ULerp(float from, float to, float value)
    {
        // Linear blend without clamping, so values outside 0..1 extrapolate.
        return (1.0f - value) * from + value * to;
    }

    //计算挡位，档位变换匀速
    void CalculateGearFactor()
    {
        // Gives the position within the current gear's band, smoothed at deltaTime*5. In gear 1 a
        // ratio of 0.3 gives a target of 0.5.
        var f = (1 / (float)NoOfGears);
        var target = Mathf.InverseLerp(f * m_GearNum, f * (m_GearNum + 1), Mathf.Abs(CurrentSpeed / MaxSpeed));
        m_GearFactor = Mathf.Lerp(m_GearFactor, target, Time.deltaTime * 5f);
    }

    void CalculateRevs()
    {
        //计算档位
        CalculateGearFactor();
        // In gear 2 the factor is 0.4, the curve gives 0.64, and revs run from 0.64 to 1 across
        // the band. revsRangeMax is always 1.
        var gearNumFactor = m_GearNum / (float)NoOfGears;
        var revsRangeMin = ULerp(0f, 1f, CurveFactor(gearNumFactor));
        var revsRangeMax = ULerp(1f, 1f, gearNumFactor);
        Revs = ULerp(revsRangeMin, revsRangeMax, m_GearFactor);
    }


    //碰撞处理
    void OnCollisionEnter(Collision col)
    {

        // AI hits play a random horn and the scrape sound. The AI object must carry CarAI.
        if (col.gameObject.tag == "AI")
        {
            if (UnityEngine.Random.Range(0, 2) == 1)
            {
                SoundManager.Instance.PlayAudio(MusicName.medium_horn_0);
            }
            else
            {
                SoundManager.Instance.PlayAudio(MusicName.medium_horn_1);
            }
            SoundManager.Instance.PlayAudio(MusicName.ZQ, this.transform.position);
            float aiCarSpeed = col.gameObject.GetComponent<CarAI>().speed;


            // The game ends only if the car is more than 10 m/s faster or the headings differ by
            // over 90 degrees, and tsf.Check also agrees. Making the rigidbody kinematic and the
            // collider a trigger stops further physical contact.
            if (speed - aiCarSpeed > 10 ||
                Vector3.Angle(this.transform.forward, col.transform.forward) > 90)
            {
                if (tsf.Check(col.gameObject))
                {
                    SoundManager.Instance.PlayAudio(MusicName.Collsion);
                    lineCarAudio.source.Stop();
                    GameMgr.Instance.over = true;
                    GameMgr.Instance.CarCollisionOver(col.gameObject);
                    rigi.isKinematic = true;
                    collider.isTrigger = true;
                }
            }
        }
        else if (col.gameObject.tag == "Wall")
        {
            // The motorbike uses its own scrape source, while the car plays the scrape sound
            // through SoundManager at its position.
            if (isMoto)
            {
                zqAudioSource.Play();
            }
            else
            {
                SoundManager.Instance.PlayAudio(MusicName.ZQ, this.transform.position);
            }
        }
    }

    void OnCollisionStay(Collision col)
    {
        // Does nothing after game over, so the wall does not keep slowing the car.
        if (GameMgr.Instance.over == true)
        { return; }

        if (col.gameObject.tag == "Wall")
        {

            // The wall removes 20 of speed per second. The car replays the scrape every 10/speed
            // seconds, so a speed of 20 gives every 0.5 seconds; subtracting the interval keeps
            // the leftover time.
            speed -= Time.deltaTime * 20;
            timer += Time.deltaTime;

            if (!isMoto && timer > 10 / speed)
            {
                zqAudioSource.Play();
                timer -= 10 / speed;
            }
        }
    }

    void OnCollisionExit(Collision col)
    {
        if (col.gameObject.tag == "Wall")
        {
            // Stops the scrape loop when the car leaves the wall.
            zqAudioSource.Stop();
        }
    }
}
