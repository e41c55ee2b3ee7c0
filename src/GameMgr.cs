using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// State and rules of a run: the player's car, the map's mission, the clock, near misses, the end
/// of the run and its rewards. Created by GameContext; the race scene calls InitPlayer and LoadMaps
/// from GamePlay.Start and GameUpdate every frame.
/// </summary>
public class GameMgr
{
    public static GameMgr Instance;

    public GameState GameState = GameState.HOME;
    public string garageName = "Garage";
    /// <summary>
    /// The menu was left for the car panel, so coming back opens the menu directly.
    /// </summary>
    public bool menuBack;
    public bool isShowSign;
    /// <summary>
    /// A free reward pays coins (true) or a ticket (false).
    /// </summary>
    public bool isGetCoins;
    public int tgcount;

    public LineCarControl lineCarControl;
    public SpawnParent spawnParent;
    public GameObject triggerScoreCar;

    /// <summary>
    /// start is set by UIGameStart when the intro ends; over when the run has ended or crashed.
    /// </summary>
    public bool start;
    public bool over;
    public bool police;
    public bool addTime;
    public bool useFull;
    /// <summary>
    /// km/h, as LineCarControl.CurrentSpeed.
    /// </summary>
    public float currentSpeed;
    public int currentCameraParentIndex;

    /// <summary>
    /// Traffic: most AI cars on the road, and their base speed in m/s.
    /// </summary>
    public int aiNum = 10;
    public float aiSpeed = 15;

    public int yellow, green, blue;
    public int targetYellow, targetGreen, targetBlue;
    public int miss;
    public int targetMiss;

    /// <summary>
    /// Seconds left on the clock of a timed run; a time pickup adds addTimeNum.
    /// </summary>
    public float gameTime;
    public float addTimeNum = 5;
    /// <summary>
    /// Metres driven since the start, and the top speed in km/h.
    /// </summary>
    public float dis;
    public float highSpeed;

    /// <summary>
    /// Sky timeline (hour) for the map's weather: day, dusk, night.
    /// </summary>
    float[] weatherTimeline = { 12f, 18f, 0f };

    Map map;
    bool timed;
    bool beforeTen;
    float startZ;
    float spawnOffset;
    PoliceCar policeCar;
    GameObject crashCar;
    // What this run has paid so far, so a run continued after a crash is not paid twice.
    int paidCoins;
    int paidExp;

    public GameMgr()
    {
        Instance = this;
    }

    bool Mission(Map.GameType type)
    {
        return map.gameMode == Map.GameMode.MISS && map.gameType == type;
    }

    /// <summary>
    /// The chosen car with its saved stats and colour, the camera view, controls and mirrors.
    /// </summary>
    public void InitPlayer()
    {
        start = false;
        Car car = CarManager.Instance.currentCar;
        lineCarControl.MaxSpeed = car.MaxSpeed;
        lineCarControl.Brake = car.Brake;
        lineCarControl.Fuel = car.Fuel;
        lineCarControl.Acc = car.Acc;
        lineCarControl.GetComponent<PlayShare>().bodyMaterial.SetColor("_DiffuseColor", car.Color);
        lineCarControl.tsf = lineCarControl.GetComponentInChildren<TriggerStarFont>();
        startZ = lineCarControl.transform.position.z;
        spawnOffset = spawnParent.transform.position.z - startZ;

        SetCameraParent(SetManager.Instance.CameraType);
        InputSystem.inputSystem.SwitchController(SetManager.Instance.ControlType);
        lineCarControl.wheelControl = SetManager.Instance.ControlType == 2;
        SetManager.Instance.SetUseMirrors(SetManager.Instance.UseMirrors);
    }

    /// <summary>
    /// The map's route, time of day, traffic, mission targets and clock.
    /// </summary>
    public void LoadMaps()
    {
        map = MapManager.Instance.currentMap;
        miss = yellow = green = blue = 0;
        dis = highSpeed = currentSpeed = 0;
        paidCoins = paidExp = 0;
        addTime = beforeTen = false;
        crashCar = null;

        // roadWay holds the route objects: 0 one-way, 1 two-way.
        for (int i = 0; i < GamePlay.Instance.roadWay.Length; i++)
        {
            GamePlay.Instance.roadWay[i].gameObject.SetActive(i == (int)map.gameWay);
        }
        uSkyManager.Instace.Timeline = weatherTimeline[map.weather];

        policeCar = Object.FindObjectOfType<PoliceCar>();
        police = policeCar != null;
        if (police)
        {
            // The chase waits for the intro like the rest of the run.
            policeCar.enabled = false;
            policeCar.player = lineCarControl;
        }

        targetYellow = Mission(Map.GameType.Prop) ? map.yellowCard : 0;
        targetGreen = Mission(Map.GameType.Prop) ? map.greenCard : 0;
        targetBlue = Mission(Map.GameType.Prop) ? map.blueCard : 0;
        targetMiss = Mission(Map.GameType.Miss) ? map.missNum : 0;
        GameInfoViewPresenter.Instance.InitTargetYGB(targetYellow, targetGreen, targetBlue, targetMiss);

        // Career missions and time trial run against the clock; endless and free ride have none.
        timed = map.gameMode == Map.GameMode.MISS || map.gameMode == Map.GameMode.TIME;
        gameTime = map.passTime;
        GameInfoViewPresenter.Instance.ShowTimeOrDistance(timed);
        GameInfoViewPresenter.Instance.UpdateTime((int)gameTime);
        if (Mission(Map.GameType.Distance))
        {
            GameInfoViewPresenter.Instance.UpdateImgDis(0, map.distance);
        }
    }

    /// <summary>
    /// One frame of the run, from GamePlay.Update; nothing moves before the intro sets start.
    /// </summary>
    public void GameUpdate()
    {
        if (!start)
        {
            return;
        }
        if (police)
        {
            policeCar.enabled = true;
        }
        if (over)
        {
            // The crashed car slides to a stop.
            lineCarControl.Move(0, 0, 0);
            return;
        }

        InputSystem input = InputSystem.inputSystem;
        lineCarControl.Move(input.Steer, input.Throttle, input.BrakeValue);

        currentSpeed = lineCarControl.CurrentSpeed;
        highSpeed = Mathf.Max(highSpeed, currentSpeed);
        dis = lineCarControl.transform.position.z - startZ;
        GameInfoViewPresenter.Instance.UpdateInfo(currentSpeed, lineCarControl.m_GearNum + 1, dis);
        GameViewPresenter.Instance.UpdateFull(lineCarControl.Fuel);

        // The spawners stay ahead of the car.
        Vector3 spawnPos = spawnParent.transform.position;
        spawnPos.z = lineCarControl.transform.position.z + spawnOffset;
        spawnParent.transform.position = spawnPos;
        spawnParent.SpawnCar();
        if (Mission(Map.GameType.Prop))
        {
            spawnParent.SpawnProp();
        }

        if (currentCameraParentIndex == 3)
        {
            // The scene's view keeps GamePlay.follow's height and x, follow.z ahead of the car.
            GamePlay.Instance.CameraFollow3.position = new Vector3(GamePlay.Instance.follow.x, GamePlay.Instance.follow.y,
                lineCarControl.transform.position.z + GamePlay.Instance.follow.z);
        }

        if (timed)
        {
            gameTime -= Time.deltaTime;
            if (addTime)
            {
                gameTime += addTimeNum;
                addTime = false;
            }
            if (gameTime < 10 != beforeTen)
            {
                beforeTen = gameTime < 10;
                GameInfoViewPresenter.Instance.BeforeTen(beforeTen);
                if (beforeTen)
                {
                    GamePlay.Instance.countDown.Play();
                }
                else
                {
                    GamePlay.Instance.countDown.Stop();
                }
            }
            if (gameTime <= 0)
            {
                gameTime = 0;
                GameInfoViewPresenter.Instance.UpdateTime(0);
                GameOver(false, true);
                return;
            }
            GameInfoViewPresenter.Instance.UpdateTime((int)gameTime);
        }

        if (Mission(Map.GameType.Distance))
        {
            GameInfoViewPresenter.Instance.UpdateImgDis(dis, map.distance);
            if (dis >= map.distance)
            {
                GameOver(true, false);
            }
        }
    }

    /// <summary>
    /// A near miss on the car at x: the pass label on its side and the count. An overtake mission
    /// is won at missNum.
    /// </summary>
    public void ShowPass(float x)
    {
        miss++;
        GameInfoViewPresenter.Instance.ShowPass(x > lineCarControl.transform.position.x);
        if (Mission(Map.GameType.Miss))
        {
            // The overtake mission shows what is left, like the props.
            GameInfoViewPresenter.Instance.UpdateMiss(targetMiss - miss);
            if (miss >= targetMiss)
            {
                GameOver(true, false);
            }
        }
        else
        {
            GameInfoViewPresenter.Instance.UpdateMiss(miss);
        }
    }

    /// <summary>
    /// The prop mission is won when all three targets are met.
    /// </summary>
    public void CheckPass()
    {
        if (Mission(Map.GameType.Prop) && !over &&
            yellow >= targetYellow && green >= targetGreen && blue >= targetBlue)
        {
            GameOver(true, false);
        }
    }

    /// <summary>
    /// Nitro on while fuel lasts: 20 km/h more top speed; LineCarControl.Move drains the fuel and
    /// switches it off when empty.
    /// </summary>
    public void CarFull(bool flag)
    {
        if (flag && !lineCarControl.useFull && lineCarControl.Fuel > 0)
        {
            lineCarControl.useFull = true;
            lineCarControl.MaxSpeed += 20;
            lineCarControl.fullAudioSource.Play();
        }
        else if (!flag && lineCarControl.useFull)
        {
            lineCarControl.useFull = false;
            lineCarControl.MaxSpeed -= 20;
            lineCarControl.fullAudioSource.Stop();
        }
    }

    /// <summary>
    /// A head-on hit (LineCarControl has set over and played the crash): the camera shakes, the
    /// car slides to a stop, then the crash screen offers the free continue.
    /// </summary>
    public void CarCollisionOver(GameObject car)
    {
        crashCar = car;
        CarFull(false);
        GamePlay.Instance.countDown.Stop();
        GamePlay.Instance.CameraShake();
        GamePlay.Instance.StartCoroutine(CrashOver());
    }

    IEnumerator CrashOver()
    {
        yield return new WaitForSeconds(1f);
        GameOver(false, false);
    }

    /// <summary>
    /// The end of a run: results, rewards, best scores, the career unlock, then the results screen
    /// (win, time over, or the crash).
    /// </summary>
    void GameOver(bool isWin, bool isTimeOver)
    {
        over = true;
        GamePlay.Instance.countDown.Stop();
        OverArgs oa = new OverArgs();
        oa.dis = dis;
        oa.miss = miss;
        oa.highSpeed = highSpeed;
        oa.score = dis + miss * 100;
        oa.disCoins = (int)(dis / 10);
        oa.missCoins = miss * 50;
        oa.highSpeedCoins = (int)highSpeed;
        oa.awardCoins = isWin && map.gameMode == Map.GameMode.MISS ? map.award : 0;
        oa.coins = oa.disCoins + oa.missCoins + oa.highSpeedCoins + oa.awardCoins;

        Player player = PlayerManager.Instance.player;
        oa.lastLevel = player.CurLevel;
        oa.lastExp = player.CurrentExp;
        oa.lastNeedExp = player.needExp;
        // One experience point for every ten points of score.
        int exp = (int)(oa.score / 10);
        PlayerManager.Instance.AddCoins(oa.coins - paidCoins);
        PlayerManager.Instance.AddExp(exp - paidExp);
        paidCoins = oa.coins;
        paidExp = exp;
        oa.currentLevel = player.CurLevel;
        oa.currentExp = player.CurrentExp;
        oa.currentNeedExp = player.needExp;

        if (map.gameMode == Map.GameMode.ENDLESS)
        {
            if (map.gameWay == Map.GameWay.One)
                player.EndLessOneScore = Mathf.Max(player.EndLessOneScore, oa.score);
            else
                player.EndLessTwoScore = Mathf.Max(player.EndLessTwoScore, oa.score);
        }
        else if (map.gameMode == Map.GameMode.TIME)
        {
            if (map.gameWay == Map.GameWay.One)
                player.TimeOneScore = Mathf.Max(player.TimeOneScore, oa.score);
            else
                player.TimeTwoScore = Mathf.Max(player.TimeTwoScore, oa.score);
        }
        if (isWin && map.gameMode == Map.GameMode.MISS && map.Id < MapManager.Instance.mapList.Count - 1)
        {
            MapManager.Instance.mapList[map.Id + 1].Locked = false;
        }
        // Shown as the mission number, counting from 1 like the intro.
        oa.currentMapID = map.Id + 1;
        oa.highLevel = PlayerManager.Instance.MapLevel;

        OverViewPresenter.Instance.UpdateOverInfo(oa);
        OverViewPresenter.Instance.Show(isWin, isTimeOver);
    }

    /// <summary>
    /// The free continue after a crash: the car that was hit is taken away, the player's car is
    /// whole again and the run goes on.
    /// </summary>
    public void ContinueGame()
    {
        if (crashCar)
        {
            PoolW.Instance.HideAICar(crashCar);
            crashCar = null;
        }
        lineCarControl.rigi.isKinematic = false;
        lineCarControl.collider.isTrigger = false;
        lineCarControl.Body.localPosition = Vector3.zero;
        over = false;
    }

    public void ReStartGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// False stops the run where it stands (the car, the traffic, spawning and the clock, all
    /// ticked from GamePlay); true lets it go on. Time.timeScale is left alone, so the screens'
    /// animations keep running.
    /// </summary>
    public void GamePause(bool b)
    {
        GamePlay.Instance.enabled = b;
        if (police)
        {
            policeCar.enabled = false;
        }
        if (b)
        {
            lineCarControl.lineCarAudio.source.Play();
            if (beforeTen)
            {
                GamePlay.Instance.countDown.Play();
            }
        }
        else
        {
            GamePlay.Instance.countDown.Stop();
        }
    }

    /// <summary>
    /// Steps to the next of the four camera views.
    /// </summary>
    public void SetCameraParent()
    {
        SetCameraParent((currentCameraParentIndex + 1) % 4);
    }

    /// <summary>
    /// 0..2 the car's follow points, 3 the scene's CameraFollow3; the camera container moves there.
    /// </summary>
    public void SetCameraParent(int index)
    {
        Transform[] parents = { lineCarControl.cameraFollow1, lineCarControl.cameraFollow2,
            lineCarControl.cameraFollow3, GamePlay.Instance.CameraFollow3 };
        currentCameraParentIndex = index;
        lineCarControl.cameraContnier.SetParent(parents[index]);
        lineCarControl.cameraContnier.localPosition = Vector3.zero;
        lineCarControl.cameraContnier.localRotation = Quaternion.identity;
    }
}
