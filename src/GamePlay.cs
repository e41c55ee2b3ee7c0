/*
 * Sets up the race scene and runs it each frame. Start spawns the player car chosen by CarManager
 * at this object's position and rotation, and registers it with GameMgr and SetManager. When a
 * SoundManager exists, it adds looping clock and money-counter sources. It then calls InitPlayer
 * and LoadMaps. Update advances GameMgr, runs AIUpdate on each active pooled traffic car, and
 * moves the sky timeline forward.
 */
using UnityEngine;

public class GamePlay : MonoBehaviour {

    public static GamePlay Instance;
    public SpawnParent spawnParent;
    public Transform CameraFollow3;
    public Vector3 follow;
    public Transform roads;
    public Transform[] roadWay;
    Transform cameraTran;
    public AudioSource countDown;
    public AudioSource moneyCounter;

	// Use this for initialization
	void Start ()
    {
        Instance = this;
        follow.x = transform.position.x;
        follow.y = transform.position.y + 7;
        // follow sits at this object's x, 7 above its y, and at a fixed z of 8.05.
        follow.z = 8.05f;

        GameMgr.Instance.over = false;

        GameObject player = Instantiate(GameContext.gameContext.prefabs[CarManager.Instance.currentCar.id].gameObject,transform.position,transform.rotation);
        spawnParent.play = player;
        GameMgr.Instance.lineCarControl = player.GetComponent<LineCarControl>();
        GameMgr.Instance.spawnParent = spawnParent;
        SetManager.Instance.audioList.Add(GameMgr.Instance.lineCarControl.lineCarAudio.source);

        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.StopBGM();
            // These two sources are created only when SoundManager exists; otherwise the
            // inspector-assigned fields are kept.
            countDown= gameObject.AddComponent<AudioSource>();
            countDown.playOnAwake = false;
            countDown.loop = true;
            countDown.clip= ResManager.Instance.LoadPrefab(SoundManager.Instance.ResDir + MusicName.ClockTicking) as AudioClip;
            moneyCounter= gameObject.AddComponent<AudioSource>();
            moneyCounter.playOnAwake = false;
            moneyCounter.loop = true;
            moneyCounter.clip= ResManager.Instance.LoadPrefab(SoundManager.Instance.ResDir + MusicName.MoneyCounter) as AudioClip;
        }

        GameMgr.Instance.InitPlayer();
        GameMgr.Instance.LoadMaps();
    }
	
	// Update is called once per frame
	void Update ()
    {
        GameMgr.Instance.GameUpdate();

        for (int i = 0; i < PoolW.Instance.caraiActive.Count; i++)
        {
            PoolW.Instance.caraiActive[i].AIUpdate();
        }
        // Sky time runs at a tenth of frame time.
        uSkyManager.Instace.Timeline += Time.deltaTime * 0.1f;
    }

    public void CameraShake()
    {
        UIAnimation.Instance.StartShake(GameMgr.Instance.lineCarControl.cameraTransform, 1, 0);
    }
}
