/*
 * Plays races in the Play scenes. Race sets MapManager's current map, loads its scene and waits
 * through the intro. Tests then hold or click HUD buttons while Place and Prop put pooled AI cars
 * and pick-ups at set distances ahead of the player. Assertions read GameMgr's counters and flags,
 * the player car's components and HUD labels through Text. Seeding Random fixes the traffic a
 * scene spawns, and scene numbers pick the layout: 1 is two-way and 3 has the police.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using Cars = System.Collections.Generic.List<CarAI>;
using M = Map.GameMode;
using W = Map.GameWay;

public class RaceTests : Play
{
    static GameMgr G => GameMgr.Instance;
    static LineCarControl Car => GameMgr.Instance.lineCarControl;
    static Vector3 Pos => Car.transform.position;
    static GameInfoView Hud => GameInfoViewPresenter.Instance.ViewComponent;
    static Cars Active => PoolW.Instance.caraiActive;
    static Map Career(int i) => MapManager.Instance.mapList[i];
    /// <summary>
    /// Builds a bare Map for the free, time and endless modes. The defaults are a one-way road,
    /// scene 0 and 60 seconds.
    /// </summary>
    static Map Mode(M mode, W way = W.One, int scene = 0, int time = 60) =>
        new Map { gameMode = mode, gameWay = way, sceneId = scene, passTime = time };

    /// <summary>Loads the map's scene and plays its intro; traffic is off unless asked for.</summary>
    void Race(Map map, bool traffic = false, float wait = 4.2f)
    {
        MapManager.Instance.currentMap = map;
        SceneManager.LoadScene("Play" + map.sceneId);
        Do("wait " + wait);
        // aiNum is zeroed only after the wait. The traffic test zeroes it itself and hides the
        // cars that are already active.
        if (!traffic) G.aiNum = 0;
    }

    /// <summary>An AI car at x (lane x = 4 * way - 6), dz ahead of the player, driving at speed (m/s).</summary>
    static CarAI Place(float x, float dz, float speed)
    {
        CarAI car = PoolW.Instance.GetAICar();
        car.transform.position = new Vector3(x, 0, Pos.z + dz);
        // Lane index is (x + 6) / 4, truncated: x = -6, -2, 2, 6 give lanes 0 to 3. An off-lane x
        // is truncated down, so x = 0.1 gives 6.1 / 4 = 1.525, which is lane 1.
        car.way = (Way)(int)((x + 6) / 4);
        car.BeforeGetObject();
        // Speed is set after BeforeGetObject, so the value passed in is the one the car drives
        // with.
        car.speed = speed;
        return car;
    }

    static void Prop(string name, float dz) =>
        PoolManager.Instance.GetObject(name).transform.position = Pos + new Vector3(0, 0.5f, dz);

    void Until(System.Func<bool> done, float seconds)
    {
        // Polls in 0.1 s steps and stops as soon as done() is true or the time runs out. It
        // asserts nothing, so callers check the outcome afterwards.
        for (float t = 0; t < seconds && !done(); t += 0.1f) Do("wait 0.1");
    }

    [Fact]
    public void StartTakesTheCarTheSettingsAndTheMapThenTheIntroStartsTheRun()
    {
        // The car color and settings are set before the menu starts the run, so the test checks
        // that the race copies them.
        CarManager.Instance.currentCar.Color = Color.red;
        SetManager.Instance.CameraType = 1;
        SetManager.Instance.ControlType = 2;
        SetManager.Instance.UseMirrors = true;
        Do("click btnNext", "click btnCAREER", "click btnNext", "click btnPlay", "wait 1", "down btnThrottleA", "wait 2.6");
        // The throttle has been held for 2.6 s, but at 3.6 s after btnPlay the run has not started
        // and the car has not moved.
        Assert.False(G.start);
        Assert.Equal(0, Pos.z, 3);
        Assert.Equal("OVERTAKE <color=#28ff00ff>5</color> CARS IN <color=#28ff00ff>60</color> SECONDS", Text("Txtovertake"));
        Do("wait 0.6");
        Assert.True(G.start && Pos.z > 0);
        Car c = CarManager.Instance.currentCar;
        // The race car takes all four stats from the garage's current car.
        Assert.Equal(new float[] { c.MaxSpeed, c.Brake, c.Fuel, c.Acc }, new[] { Car.MaxSpeed, Car.Brake, Car.Fuel, Car.Acc });
        Assert.Equal(Color.red, Car.GetComponent<PlayShare>().bodyMaterial.GetColor("_DiffuseColor"));
        // Camera type 1 puts the camera container under cameraFollow2. Control type 2 sets the
        // controller and wheel control, and UseMirrors turns the back camera on.
        Assert.Same(Car.cameraFollow2, Car.cameraContnier.parent);
        Assert.True(InputSystem.inputSystem.controller == 2 && Car.wheelControl && Car.backCamera.activeSelf);
        Assert.True(GamePlay.Instance.roadWay[0].gameObject.activeSelf && !GamePlay.Instance.roadWay[1].gameObject.activeSelf);
        Assert.InRange(uSkyManager.Instace.Timeline, 12f, 13f);
        // The overtake mission shows 5 cars still to pass and 59 seconds left, and has no distance
        // label.
        Assert.True(Text("txtMiss") == "5" && Text("txtTime") == "59" && Text("txtDis") == null);
    }

    [Fact]
    public void ThrottleBrakeSteeringNitroHornAndCameraDriveTheCar()
    {
        // Control type 1 steers with buttons; under the default control the steering buttons do
        // nothing (see the tilt test).
        SetManager.Instance.ControlType = 1;
        Race(Mode(M.FREE));
        Do("down btnThrottleA", "wait 2");
        float speed = G.currentSpeed;
        Assert.True(speed > 60);
        // The HUD shows the speed truncated to an int and the gear as m_GearNum + 1.
        Assert.Equal(((int)speed).ToString(), Text("txtCurrentSpeed"));
        Assert.Equal((Car.m_GearNum + 1).ToString(), Text("txtCurrentGear"));
        Assert.Equal(((int)G.dis).ToString(), Text("txtDis"));
        Do("down btnBrakeA", "wait 0.5", "up btnBrakeA");
        Assert.True(G.currentSpeed < speed);
        Do("down btnSteerLeft", "wait 0.5", "up btnSteerLeft");
        Assert.True(Pos.x < 1);
        Do("down btnFull", "wait 1");
        // Holding nitro raises MaxSpeed by 20 over the garage value and uses up fuel, which is
        // near 5 after one second.
        Assert.True(Car.useFull && Car.MaxSpeed == CarManager.Instance.currentCar.MaxSpeed + 20);
        Assert.InRange(Car.Fuel, 4.9f, 5.1f);
        // The nitro bar fills as Fuel * 0.05, that is Fuel out of 20: 5 gives 0.25.
        Assert.Equal(Car.Fuel * 0.05f, GameViewPresenter.Instance.ViewComponent.imgFull.fillAmount, 3);
        Do("up btnFull");
        Assert.Equal(CarManager.Instance.currentCar.MaxSpeed, Car.MaxSpeed);
        Do("click btnHorn", "click btnCamera");
        Assert.True(Car.carLight.activeSelf && G.currentCameraParentIndex == 1);
        Assert.Same(Car.cameraFollow2, Car.cameraContnier.parent);
    }

    [Fact]
    public void TheTiltControlSteersByTiltAlone()
    {
        Race(Mode(M.FREE));
        Do("down btnSteerLeft", "wait 0.5", "up btnSteerLeft");
        // Under the default control the steering buttons leave the car at its starting x of 2. A
        // tilt of 1 moves it right.
        Assert.Equal(2, Pos.x, 3);
        Do("tilt 1", "wait 0.5");
        Assert.True(Pos.x > 3);
    }

    [Fact]
    public void TrafficSpawnsAheadFacesTheWayOfItsLaneAndGoesBackBehindThePlayer()
    {
        Random.InitState(6);
        // With seed 6 on the two-way scene 1, the traffic test samples every 0.5 s for 15 s.
        Race(Mode(M.FREE, W.Two, 1), traffic: true);
        var seen = new Cars();
        bool hidden = false;
        for (int i = 0; i < 30; i++)
        {
            Do("wait 0.5");
            Assert.InRange(Active.Count, 0, G.aiNum);
            foreach (CarAI car in Active)
            {
                if (!seen.Contains(car)) seen.Add(car);
                // Cars in lanes up to Way.Two face 180 degrees, toward the player. The other lanes
                // face 0.
                Assert.Equal(car.way <= Way.Two ? 180 : 0, car.transform.eulerAngles.y, 1);
            }
            // Records whether any car, once 20 m behind the player, has been deactivated by the
            // pool.
            hidden |= seen.Exists(c => !c.gameObject.activeSelf && c.transform.position.z < Pos.z - 20);
        }
        Assert.True(seen.Count > 5 && hidden);
        Assert.Equal(600, RoadSetting.Instance.roads[0].transform.localPosition.z);

        G.aiNum = 0;
        foreach (CarAI car in Active.ToArray()) PoolW.Instance.HideAICar(car.gameObject);
        // Two cars in lane 3, 8 m apart, both start at 20 m/s. After a second the front one has
        // sped up and the one behind has slowed.
        CarAI front = Place(6, 60, 20), back = Place(6, 52, 20);
        Do("wait 1");
        Assert.True(front.speed > 20 && back.speed < 20);
    }

    [Fact]
    public void ANearMissShowsItsSideCountsAndSounds()
    {
        Race(Career(0));
        Do("down btnThrottleA", "wait 3");
        // A car in lane 1 (x = -2) 12 m ahead at 5 m/s is passed on the player's left, so only the
        // left score label appears and the count drops from 5 to 4.
        Place(-2, 12, 5);
        Until(() => G.miss > 0, 2);
        Do("wait 0.1");
        Assert.True(G.triggerScoreCar.GetComponent<AudioSource>().isPlaying);
        Assert.True(Text("txtPassScoreLeft") != null && Text("txtPassScoreRight") == null);
        Assert.Equal("4", Text("txtMiss"));
        // x = 6 is lane 3, on the right, so this pass shows the right label and the count drops to
        // 3.
        Place(6, 12, 5);
        Until(() => G.miss > 1, 2);
        Do("wait 0.1");
        Assert.True(Text("txtPassScoreRight") != null && Text("txtMiss") == "3");
    }

    [Fact]
    public void ThePropMissionCountsPickUpsAndIsWonWhenAllAreMet()
    {
        Race(Career(1));
        // Career map 1 asks for 3 yellow, 2 green and 1 blue pick-up. Prop0 counts as yellow.
        Assert.Equal(new[] { "3", "2", "1" }, new[] { Text("txtYellow"), Text("txtGreen"), Text("txtBlue") });
        Prop("Prop0", 10);
        Do("wait 1.5");
        Assert.True(G.yellow == 1 && Text("txtYellow") == "2" && !G.over);
        string[] rest = { "Prop0", "Prop0", "Prop1", "Prop1", "Prop2" };
        // The rest are placed at 10, 14, 18, 22 and 26 m ahead: two more yellow, two green (Prop1)
        // and one blue (Prop2), which meets every count.
        for (int i = 0; i < rest.Length; i++) Prop(rest[i], 10 + 4 * i);
        Do("wait 4");
        Assert.True(G.over);
        Assert.Equal(new[] { "DONE", "DONE", "DONE", "COMPLETE" },
            new[] { Text("txtYellow"), Text("txtGreen"), Text("txtBlue"), Text("txtTitle") });

        // On a map of another mission a pick-up is counted but wins nothing.
        Race(Career(0));
        Prop("Prop0", 10);
        Do("wait 1.5");
        Assert.True(G.yellow == 1 && !G.over);
    }

    [Fact]
    public void TheOvertakeMissionIsWonAtItsNumberOfNearMisses()
    {
        Race(Career(0));
        Do("down btnThrottleA", "wait 3");
        // Five cars alternate between lanes 1 and 3, at 12, 22, 32, 42 and 52 m ahead, enough for
        // career map 0's five near misses.
        for (int i = 0; i < 5; i++) Place(i % 2 == 0 ? -2 : 6, 12 + 10 * i, 5);
        Until(() => G.over, 6);
        Assert.True(G.miss == 5 && Text("txtTitle") == "COMPLETE");
    }

    [Fact]
    public void TheDistanceMissionFillsItsBarAndIsWonAtTheDistance()
    {
        Career(2).distance = 250;
        // A 1.5 s wait stops inside the intro, while keepYourEyes is still listed. The 2.7 s after
        // it make up the usual 4.2 s.
        Race(Career(2), wait: 1.5f);
        Assert.NotNull(Text("keepYourEyes"));
        Do("wait 2.7", "down btnThrottleA", "wait 3");
        // The distance bar fills as distance over the 250 set above.
        Assert.Equal(G.dis / 250, Hud.imgDis.fillAmount, 3);
        Assert.False(G.over);
        Until(() => G.over, 6);
        Assert.True(G.dis >= 250 && Text("txtTitle") == "COMPLETE");
    }

    [Fact]
    public void UnderTenSecondsTheTimeTurnsRedAndTicksAndAtZeroTheRunIsOver()
    {
        Race(Mode(M.TIME, time: 12));
        // Disabling SpawnTime keeps time pick-ups from adding time during the check.
        Object.FindObjectOfType<SpawnTime>().enabled = false;
        Assert.Equal("10", Text("txtTime"));
        Assert.False(Hud.changeScale.enabled || GamePlay.Instance.countDown.isPlaying);
        Do("wait 1");
        // Once the time is under ten, the label scales, the countdown sound plays and the text
        // turns red.
        Assert.True(Hud.changeScale.enabled && GamePlay.Instance.countDown.isPlaying);
        Assert.Equal(Color.red, Hud.txtTime.color);
        Do("wait 10");
        Assert.True(G.over && Text("txtTime") == "0" && !GamePlay.Instance.countDown.isPlaying);
        string shown = Do("show");
        // The time-out result is FAILED with a score and no btnFree, unlike the crash screen.
        Assert.True(shown.Contains("txtTitle: FAILED") && shown.Contains("txtScore: ") && !shown.Contains("btnFree"));
    }

    [Fact]
    public void AHeadOnHitCrashesTheCarAndOpensTheCrashScreen()
    {
        Race(Mode(M.FREE));
        Do("down btnThrottleA", "wait 2");
        // x = 2 is the player's starting lane, so a car 15 m ahead at 5 m/s is hit head-on.
        Place(2, 15, 5);
        Until(() => G.over, 1);
        Assert.True(G.over && Car.rigi.isKinematic);
        Do("wait 0.1");
        // Right after the crash the camera is pushed off its rest position. After a second it is
        // back at zero.
        Assert.True(Car.cameraTransform.localPosition.magnitude > 0);
        Do("wait 1");
        Assert.Equal(Vector3.zero, Car.cameraTransform.localPosition);
        Assert.True(Car.CurrentSpeed < 5);
        string shown = Do("show");
        Assert.True(shown.Contains("txtTitle: FAILED") && shown.Contains("btnFree") && shown.Contains("btnCancel"));
    }

    [Fact]
    public void ThePoliceChasesInTheEmptiestLaneAndTrafficKeepsItsLanes()
    {
        Random.InitState(1);
        Race(Mode(M.FREE, scene: 3), wait: 2);
        PoliceCar police = Object.FindObjectOfType<PoliceCar>();
        Assert.False(police.enabled);
        Do("wait 2.2");
        Assert.True(G.police && police.enabled);
        // Lane 0 is left clear: its ray hits nothing.
        float[] ahead = { 30, 50, 40 };
        var cars = new Cars();
        // Lanes 1 to 3 get cars at 30, 50 and 40 m, then at 45, 65 and 55 m. Lane 0 is left empty.
        for (int i = 0; i < 6; i++) cars.Add(Place(4 * (i % 3) - 2, ahead[i % 3] + 15 * (i / 3), 0));
        Assert.All(cars, c => Assert.Equal(AIType.Vertical, c.type));
        float gap = Pos.z - police.transform.position.z;
        Do("wait 4");
        Assert.Equal(0, police.roadId);
        // The police has moved into lane 0, near x = -6, and has closed on the player.
        Assert.InRange(police.transform.position.x, -6.3f, -5.7f);
        Assert.True(Pos.z - police.transform.position.z < gap);
    }

    [Fact]
    public void CameraManagerSwitchesThroughTheFiveCameras()
    {
        string[] names = { "Back", "Center", "Forward", "Left", "Right" };
        foreach (string n in names) new GameObject("Camera" + n).AddComponent<Camera>();
        new GameObject("CameraManager").AddComponent<CameraManager>();
        Do("wait 1");
        CameraManager cm = CameraManager.cameraManager;
        cm.NextCam();
        // One second after CameraManager is created, its camera list is still empty, so NextCam
        // has nothing to switch.
        Assert.Empty(cm.Cams);
        Do("wait 1.1");
        // The loop runs six times, so after the fifth camera it wraps back to Back.
        for (int i = 0; i <= names.Length; i++)
        {
            Assert.Equal(new[] { names[i % names.Length] }, cm.Cams.Where(p => p.Value.enabled).Select(p => p.Key.ToString()));
            cm.NextCam();
        }
    }

    [Fact]
    public void BelowEightyAPassIsNoNearMiss()
    {
        Race(Career(0));
        // The player never presses the throttle, so passing a stopped car stays below 80 and
        // scores no near miss.
        CarAI car = Place(-2, 10, 0);
        Do("wait 3");
        Assert.True(car.transform.position.z < Pos.z - 8);
        Assert.True(G.miss == 0 && Text("txtMiss") == "5");
    }

    [Fact]
    public void OnlyAHitInFrontEndsTheRun()
    {
        SetManager.Instance.ControlType = 1;
        Race(Mode(M.FREE));
        Do("down btnThrottleA", "wait 2");
        // The car is placed level with the player and 1.9 m to the left. A side touch does not end
        // the run.
        CarAI side = Place(Pos.x - 1.9f, 0, 5);
        Do("wait 1");
        Assert.False(G.over);
        Assert.Equal(15, side.GetComponent<Rigidbody>().velocity.z);
        Do("down btnSteerRight", "wait 2");
        // Steering right for 2 s stops the car at x = 8. The speed drops below 60 and
        // zqAudioSource plays, but the run goes on.
        Assert.Equal(8, Pos.x, 2);
        Assert.True(G.currentSpeed < 60 && Car.zqAudioSource.isPlaying);
        Assert.False(G.over);

        // An oncoming car moved into the player's lane: slower, but crossing it.
        Race(Mode(M.FREE, W.Two, 1));
        // x = -2 gives lane 1, one of the lanes that face the player. Moving the car 4 m to x = 2
        // puts it in the player's lane while it keeps that lane.
        Place(-2, 30, 10).transform.position += new Vector3(4, 0, 0);
        Until(() => G.over, 3);
        Assert.True(G.over);
    }

    [Fact]
    public void TheClockCountsDownAndATimePickupAddsTime()
    {
        Race(Mode(M.TIME));
        SpawnTime spawn = Object.FindObjectOfType<SpawnTime>();
        spawn.enabled = false;
        float time = G.gameTime;
        Do("wait 1");
        Assert.Equal(time - 1, G.gameTime, 1);
        spawn.go.SetActive(true);
        spawn.go.transform.position = Pos + new Vector3(0, 0.5f, 6);
        Until(() => G.gameTime > time, 1);
        // The pick-up adds addTimeNum, minus the 1 to 1.5 s that passed while the test waited for
        // it.
        Assert.InRange(G.gameTime, time + G.addTimeNum - 1.5f, time + G.addTimeNum - 1);
        Assert.Equal(Color.green, Hud.ImgTimeBgColor);
        Do("wait 2");
        Assert.Equal(Color.white, Hud.ImgTimeBgColor);

        Race(Mode(M.ENDLESS));
        Do("wait 2");
        // Endless mode keeps gameTime at 60, hides the time label and shows the distance.
        Assert.True(G.gameTime == 60 && Text("txtTime") == null && Text("txtDis") != null);
    }

    [Fact]
    public void OnTwoWayMapsCarsChangeLanesOnlyWithinTheirPair()
    {
        Random.InitState(1);
        Race(Mode(M.FREE, W.Two, 1));
        var cars = new System.Collections.Generic.List<(CarAI car, Way from)>();
        for (int i = 0; i < 8; i++)
        {
            // i % 4 spreads the eight cars over all four lanes, in two rows at 200 and 215 m
            // ahead.
            CarAI car = Place(4 * (i % 4) - 6, 200 + 15 * (i / 4), 0);
            car.type = AIType.Chanage;
            cars.Add((car, car.way));
        }
        Do("wait 12");
        // Each car stays on its side of the road: lanes up to Way.Two or the lanes above. At least
        // one car changed lane, and each still faces its side's direction.
        Assert.All(cars, c => Assert.Equal(c.from <= Way.Two, c.car.way <= Way.Two));
        Assert.Contains(cars, c => c.car.way != c.from);
        Assert.All(cars, c => Assert.Equal(c.car.way <= Way.Two ? 180 : 0, c.car.transform.eulerAngles.y, 1));
    }
}
