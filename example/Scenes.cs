// The game's scenes, prefabs and assets, built in code from the game's own components, with the
// names and Inspector fields the scripts look up; art is blank placeholders.
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Host
{
    /// <summary>
    /// X positions of the four lanes, left to right. The spawners, lane markers, the police car and
    /// the player's start (the third lane, x 2) are placed by them, and RoadSetting gets the array
    /// as roadWay.
    /// </summary>
    static readonly float[] lanes = { -6f, -2f, 2f, 6f };
    /// <summary>
    /// The PlayShare of each vehicle prefab, one per GameData.carName entry, in car id order; the
    /// Garage hands the array to GameContext as its prefabs.
    /// </summary>
    static PlayShare[] vehicles;
    /// <summary>
    /// The time pickup prefab, built once here and given to each play scene's SpawnTime.
    /// </summary>
    static GameObject addTime;

    /// <summary>The prefabs and clips the code loads, and the scenes by build index.</summary>
    static void Register()
    {
        // Each public field of MusicName is read as a static value (GetValue(null)) and becomes a
        // blank clip loadable at "Audio/" plus that value, with that value as its name.
        foreach (var f in typeof(MusicName).GetFields())
            Resources.Add("Audio/" + f.GetValue(null), new AudioClip { name = (string)f.GetValue(null) });
        Resources.Add("Audio/CC", new AudioClip { name = "CC" });
        // Vehicle 2 is the motorbike.
        vehicles = Enumerable.Range(0, GameData.carName.Length)
            .Select(i => Prefab(() => Vehicle("Vehicle" + i, i == 2)).GetComponent<PlayShare>()).ToArray();
        // Four traffic car prefabs at "AI/Car0" to "AI/Car3"; their colliders are solid, and the
        // "AI" tag also puts them on layer 10 in Box.
        for (int i = 0; i < 4; i++)
            Resources.Add("AI/Car" + i, Prefab(() => Box(Obj("Car" + i), "AI", false, new Vector3(2, 1.5f, 4.5f),
                typeof(CarAI), typeof(Rigidbody))));
        // Three trigger props at "Prop/Prop0" to "Prop/Prop2". The lambda adds the TriggerProp and
        // sets its type before wiring, and Wire leaves that int alone because it only looks up
        // objects and components.
        for (int i = 0; i < 3; i++)
            Resources.Add("Prop/Prop" + i, Prefab(() => Box(Obj("Prop" + i), "Prop", true, new Vector3(2, 2, 2),
                (TriggerProp p) => p.type = i)));
        addTime = Prefab(() => Box(Obj("AddTime"), "AddTime", true, new Vector3(2, 2, 2), typeof(AddTime)));
        // The layer matrix: the time pickup (9) adds time once, touched by the player's body alone,
        // not by its near-miss and head-on triggers (8) nor by the traffic (10).
        addTime.layer = 9;
        Physics.IgnoreLayerCollision(9, 8);
        Physics.IgnoreLayerCollision(9, 10);

        // The Garage is added first, so it is build index 0, the scene Host.Start loads; each
        // scene is handed over as a builder, not built here.
        SceneManager.AddScene("Garage", () => Scene(Garage));
        for (int i = 0; i < 4; i++)
        {
            // A copy per iteration: C# shares one for-loop variable across iterations, so without
            // it every Play lambda, run later when its scene loads, would see 4.
            int id = i;
            SceneManager.AddScene("Play" + id, () => Scene(() => Play(id)));
        }
    }

    static void Garage()
    {
        // Wire reads the anonymous object's properties by name, so GameContext's prefabs field
        // gets the vehicle array.
        Add<GameContext>(Obj("GameContext"), new { prefabs = vehicles });
        Add<SoundManager>(Obj("SoundManager"));
        Common();
        // Each space-separated entry is a UI path that Ui turns into named children of the view's
        // panel, so Wire can find them by field name.
        View<MenuView>("MenuView", "btnMore btnPlay btnExit btnRate btnShare btnRank btnLevel btnSet btnGetFree txtTickets");
        // Under and Seq only build more such paths: Under("-imgSign", Seq("btnSign", 0, 1)) gives
        // "-imgSign/btnSign0 -imgSign/btnSign1 ", and the leading '-' hides imgSign.
        View<CarsView>("CarsView", "txtPlayerCoin txtPlayerTickets txtTickets txtLevel imgLevel btnBack btnSet btnRate btnShare " +
            "btnRank btnLevel btnGetFree btnGetFreeTickets CarPos txtCarCoin txtSpeed txtBrake txtFuel txtAcc imgSpeed imgBrake " +
            "imgFuel imgAcc txtSpeedLevel txtBrakeLevel txtFuelLevel txtAccLevel btnPreCar btnNextCar btnNext btnBonus " +
            "objLock/btnBuyCar imgbottomUnLocked/btnUp imgbottomUnLocked/btnColor " +
            Under("-imgUpContainer", "btnUpSpeed btnUpBrake btnUpFuel btnUpAcc txtSpeed2 txtBrake2 txtFuel2 txtAcc2 imgSpeed2 " +
                "imgBrake2 imgFuel2 imgAcc2 txtNextSpeed txtNextBrake txtNextFuel txtNextAcc txtSpeedUpCoins txtBrakeUpCoins " +
                "txtFuelUpCoins txtAccUpCoins") +
            Under("-imgColor", Seq("btnColor", 1, 10) + "btnColorClose -imgBuyColorContainer/btnApplyColor " +
                "imgBuyColorContainer/txtSelectColor") +
            Under("-imgSign", Seq("btnSign", 0, 3) + Seq("txtSign", 0, 3) + Seq("-imgGetSign", 0, 3) + "btnSignClose") +
            Under("-imgBonus/Bonus", Seq("imgBonus", 0, 6) + "check btnBonusStart btnBonusBack btnBonusClose"));
        // Spreads the seven bonus images 100 apart around the centre: imgBonus0 at x -300,
        // imgBonus3 at 0, imgBonus6 at 300.
        for (int i = 0; i < 7; i++) Named("imgBonus" + i).transform.localPosition = new Vector3((i - 3) * 100, 0, 0);
        // The swatches' tints, the paint each previews: red, purple, pink, deep blue, white, green, brown, yellow,
        // black, sky blue.
        var swatches = new[] { new Color(1, 0, 0), new Color(0.5f, 0, 0.5f), new Color(1, 0.4f, 0.7f), new Color(0, 0, 0.55f),
            Color.white, new Color(0, 0.6f, 0), new Color(0.55f, 0.27f, 0.07f), new Color(1, 0.92f, 0.02f), new Color(0, 0, 0),
            new Color(0.53f, 0.81f, 0.92f) };
        // Seq made btnColor1 to btnColor10, hence the i + 1; each button's Image gets the swatch
        // at i.
        for (int i = 0; i < 10; i++) Named("btnColor" + (i + 1)).GetComponent<Image>().color = swatches[i];
        // btnBack is given directly so it gets btnBonusBack; a lookup by name would find
        // CarsView's btnBack, made earlier in this build. The curve ac falls from 2 to 1, and ac2
        // rises from 0.5 to 0.75 at the middle and falls back.
        Add<Bonus>(Named("Bonus"), new
        {
            btnBack = Named("btnBonusBack").GetComponent<Button>(),
            ac = new AnimationCurve(new Keyframe(0, 2), new Keyframe(1, 1)),
            ac2 = new AnimationCurve(new Keyframe(0, 0.5f), new Keyframe(0.5f, 0.75f), new Keyframe(1, 0.5f)),
        });

        // The number of maps sets how many map tiles, named "0", "1" and so on, go under imgMaps;
        // with no MapManager yet, a new one is asked.
        int maps = (MapManager.Instance ?? new MapManager()).mapList.Count;
        // The values are a lambda, which Wire runs after the scene is built; it adds an Image to
        // each map tile and hands them over as selectMapImgs.
        View<MapView>("MapView", "txtPlayerCoin txtPlayerTickets txtLevel imgLevel txtCurrentCarName btnBack btnGetFree btnRank " +
            "btnLevel btnNext btnPlay carContatiner imgType/txtType imgScene/txtScene imgWeather/txtWeather -load " +
            Under("-imgSelectModePanel", "btnCAREER btnENDLESS btnTIMETRIAL btnFREERIDE imgModeSelect imgGameMode txtGameMode " +
                "btnOneWay btnTwoWay btnOneWayLocked/txtOneWayLocked btnTwoWayLocked/txtTwoWayLocked imgWaySelect txtHighestScore") +
            Under("-imgSelectScenePanel", Seq("btnSecne", 0, 3) + "imgSceneSelect btnWeatherDay btnWeatherDusk btnWeatherNight " +
                "btnWeatherDayLocked/txtWeatherDayLocked btnWeatherDuskLocked/txtWeatherDuskLocked " +
                "btnWeatherNightLocked/txtWeatherNightLocked imgWeatherSelect") +
            Under("-imgMaps", Seq("", 0, maps - 1) + "imgcar imginfo") +
            Under("-imgMapInfo", "txtMapID txtAward imgGameTypeProp/txtYellowNum imgGameTypeProp/txtGreenNum " +
                "imgGameTypeProp/txtBuleNum imgGameTypeDistance imgGameTypeMiss/txtMiss"),
            () => new
            {
                SceneName = new[] { "Highway", "Desert", "Coast", "City" },
                WeatherName = new[] { "Day", "Dusk", "Night" },
                TypeName0 = "One Way",
                TypeName1 = "Two Way",
                sceneSprite = Sprites(4), weatherSprite = Sprites(3), gameMode = Sprites(4), gametype = Sprites(2),
                selectMapImgs = Enumerable.Range(0, maps).Select(i => Named(i.ToString()).AddComponent<Image>()).ToArray(),
                imgX = 500f, imgx = -500f, imgY = 300f, imgy = -300f,
            });
        // The map strip's InputMapTran gets the same bounds as MapView.
        Add<InputMapTran>(Named("imgMaps"), new { speed = 1f, imgX = 500f, imgx = -500f, imgY = 300f, imgy = -300f });
        View<SetView>("SetView", "-imgSet/btnSound imgSet/btnMirrors imgSet/btnClose imgSet/txtSound imgSet/txtMirrors " +
            "imgSet/dropCamera imgSet/dropControl");
        Popups();
    }

    static void Play(int sceneId)
    {
        // The GamePlay object starts in the third lane, at x 2.
        var gamePlay = Obj("GamePlay", pos: new Vector3(lanes[2], 0, 0));
        var spawn = Obj("SpawnParent");
        for (int i = 0; i < 4; i++)
        {
            // One spawner per lane, 150 ahead, with a 3 by 2 by 8 trigger. Box runs the lambda at
            // once, so each SpawnCar gets way equal to its lane index cast to Way.
            Box(Obj("SpawnCar" + i, spawn, new Vector3(lanes[i], 0, 150)), null, true, new Vector3(3, 2, 8),
                (SpawnCar s) => s.way = (Way)i);
            // A prop spawner per lane, 120 ahead and half a unit up.
            Add<SpawnProp>(Obj("SpawnProp" + i, spawn, new Vector3(lanes[i], 0.5f, 120)));
        }
        // A 40-wide trigger 30 behind the start, wider than the 19 units between the walls, so it
        // spans every lane.
        Box(Obj("TriggerHideCar", spawn, new Vector3(0, 0, -30)), null, true, new Vector3(40, 6, 4), typeof(TriggerHideCar));
        Add<SpawnTime>(Obj("SpawnTime", spawn, new Vector3(0, 0.5f, 100)), new { addTime });
        Add<SpawnParent>(spawn);

        var roads = Obj("Roads");
        // Six 100-long segments at z 0, 100 … 500, matching distance 600. Each trigger's centre at
        // local z 100 puts it at the segment's far end: Road2's is at z 300.
        var segments = Enumerable.Range(0, 6).Select(i =>
        {
            var seg = Box(Obj("Road" + i, roads, new Vector3(0, 0, i * 100)), null, true, new Vector3(20, 4, 1), typeof(TriggerNextRoad));
            seg.GetComponent<BoxCollider>().center = new Vector3(0, 1, 100);
            return seg;
        }).ToArray();
        // Given values win in Wire, so roadWay takes the lane array rather than an object lookup.
        Add<RoadSetting>(roads, new { roads = segments, roadWay = lanes, distance = 600f });
        Obj("roadWay0", roads);
        Obj("roadWay1", roads);
        // Solid walls tagged Wall at x -9.5 and 9.5, a million units long, bound the road.
        foreach (var x in new[] { -9.5f, 9.5f })
            Box(Obj("Wall", pos: new Vector3(x, 0, 0)), "Wall", false, new Vector3(1, 4, 1000000));
        Obj("CameraFollow3");
        Add<GamePlay>(gamePlay);

        Add<InputSystem>(Obj("InputSystem"));
        Add<uSkyManager>(Obj("uSkyManager"));
        Common();
        // UIGameStart has no view holder: Ui makes a root of that name, and the component is added
        // to it next.
        Ui("UIGameStart", null, "mission/missionScale mission/txtMission missiontemp Txtovertake keepYourEyes timeTempPos " +
            Seq("imgPos", 0, 2) + Seq("-sc", 0, 2));
        Add<UIGameStart>(Named("UIGameStart"));
        // open: true leaves this panel and GameInfoView's active from the start; every other
        // view's panel starts hidden.
        View<GameView>("GameView", "btnSteerLeft btnSteerRight btnFull btnBrakeW btnThrottleW btnBrakeG btnThrottleG btnThrottleA " +
            "btnBrakeA btnHorn btnCamera btnPause imgFull", open: true);
        View<GameInfoView>("GameInfoView", "imgIndic txtCurrentSpeed txtCurrentGear txtDis time/imgTimeBg time/txtTime " +
            "txtovertakes/txtMiss imgs0/txtYellow imgs1/txtGreen imgs2/txtBlue imgDisbg/imgDis imgGetProp txtPassScoreLeft " +
            "txtPassScoreRight", open: true);
        // imgContainer has no '-', so the pause buttons show whenever the panel does; imgSet,
        // imgQuit, imgRestart and load start hidden.
        View<PauseView>("PauseView", Under("imgContainer", "btnResume btnMenu btnRestart btnShowSet btnRank btnLevel") +
            Under("-imgSet", "btnSound btnMirrors btnClose dropCamera dropControl") + "-imgQuit/btnNoQuit -imgRestart/btnNoRestart -load");
        View<OverView>("OverView", "txtTitle -imgCrashed/btnCancel imgCrashed/btnFree -imgBroken " +
            Under("-imgOver", "imgDis/txtDistance imgDis/txtdisc imgMiss/txtMiss imgMiss/txtmissc imgHighSpeed/txtHighSpeed " +
                "imgHighSpeed/txthightspeedc imgAward/txtAwardc imgTotalCoins/txtCoins imgLevel txtLevel txtScore txtCurrentLevel " +
                "txtHighLevel btnNext btnMenu btnRestart btnRank btnLevel btnRate btnShare") +
            "-imgRate/btnClose imgRate/btnRate2 -load");
        Popups();

        // Only scene 3 gets the police car and the road lane markers.
        if (sceneId == 3)
        {
            var road = Obj("road");
            for (int i = 0; i < 4; i++) Obj("roadWays" + i, road, new Vector3(lanes[i], 0.5f, 0));
            // The police car starts 20 behind the player's start, in the same lane, solid and
            // untagged.
            var police = Box(Obj("PoliceCar", pos: new Vector3(lanes[2], 0, -20)), null, false, new Vector3(2, 1.5f, 4.5f));
            foreach (var part in new[] { "body", "Wheel1", "Wheel2", "BlueLight", "RedLight" }) Obj(part, police);
            police.AddComponent<AudioSource>().clip = new AudioClip { name = "Siren" };
            Add<PoliceCar>(police, new { angle = 20f, angleSpeed = 5f });
        }
    }

    /// <summary>What every scene holds: UIAnimation and the Ads object.</summary>
    static void Common()
    {
        // anic rises from 0 to 1 over the first tenth, holds, and drops back to 0 over the last
        // tenth.
        Add<UIAnimation>(Obj("UIAnimation"), new
        {
            anic = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.1f, 1), new Keyframe(0.9f, 1), new Keyframe(1, 0)),
            tipTime = 1.5f,
        });
        var ads = Obj("Ads");
        // All five ads components share one object; none gets given values, so Wire sets only what
        // it finds by name.
        foreach (var t in new[] { typeof(Ads), typeof(AdmobAds), typeof(ChartboostAds), typeof(UnityAds), typeof(WLTAds) })
            Add(ads, t);
    }

    /// <summary>The tip, the quit/more panel and the cross-promotion panel.</summary>
    static void Popups()
    {
        View<TipView>("TipView", "txtMessage");
        View<ShareView>("ShareView", "txtTitle btnYes btnNo btnClose btnGame1 btnGame2");
        View<PopularizeView>("PopularizeView", "TGIcon TGXc txtTgName btnClose btnGame3", new
        {
            icons = Sprites(3), xcs = Sprites(3), tgNane = new[] { "Game 1", "Game 2", "Game 3" },
        });
    }

    /// <summary>
    /// A player's vehicle: body, lights, wheels, pointers, cameras, the near-miss trigger around it
    /// and the head-on trigger in front of it.
    /// </summary>
    static GameObject Vehicle(string name, bool moto)
    {
        // The root is solid, tagged Player, and carries the Rigidbody and the AudioListener.
        var root = Box(Obj(name), "Player", false, new Vector3(2, 1.5f, 4.5f), typeof(Rigidbody), typeof(AudioListener));
        root.AddComponent<AudioSource>();
        Obj("Light", root);
        var body = Obj("Body", root);
        foreach (var part in new[] { "CarLight", "steeringWheel", "speedPointer", "gearPointer" }) Obj(part, body);
        // Two wheel meshes for the motorbike, four otherwise.
        for (int i = 0; i < (moto ? 2 : 4); i++) Obj("wheelMesh" + i, root);
        // Renamed after creation, so Wire could not find "cameraTransform" by name; LineCarControl
        // gets it as a given value instead.
        var camera = Obj("cameraTransform", Obj("cameraContnier", root, new Vector3(0, 2, -6)));
        camera.name = "Main Camera";
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        Obj("cameraFollow1", root, new Vector3(0, 2, -6));
        Obj("cameraFollow2", root, new Vector3(0, 1.2f, 0));
        Obj("cameraFollow3", root, new Vector3(0, 4, -10));
        Obj("backCamera", root).AddComponent<Camera>();
        Obj("flame", root, new Vector3(0, 0, -2.5f));
        Obj("ps", root).AddComponent<ParticleSystem>();
        // TriggerScore's 6 by 2 by 8 trigger encloses the 2 by 1.5 by 4.5 body.
        var score = Box(Obj("TriggerScore", root), null, true, new Vector3(6, 2, 8), typeof(TriggerScore));
        score.AddComponent<AudioSource>();
        // Centred 2.5 ahead with depth 2, the head-on trigger spans local z 1.5 to 3.5, just past
        // the body's front at 2.25.
        var front = Box(Obj("TriggerStarFont", root), null, true, new Vector3(1.6f, 1, 2), typeof(TriggerStarFont));
        front.GetComponent<BoxCollider>().center = new Vector3(0, 0, 2.5f);
        // Layer 8, which the time pickup's layer ignores.
        score.layer = front.layer = 8;
        Add<PlayShare>(root);
        Add<LineCarControl>(root, new
        {
            isMoto = moto, cameraTransform = camera.transform, bodyRotationX = 2f, bodyRotationY = 5f, bodyRotationZ = 3f,
            bodyRotationSpeed = 5f, pitch = 0.5f, camerZ = 0.3f,
        });
        Add<LineCarAudio>(root);
        return root;
    }

    // ---- building helpers -------------------------------------------------------------------

    static List<GameObject> made = new List<GameObject>();
    /// <summary>
    /// The current build's game components and their given values, wired when the build ends.
    /// </summary>
    static List<(Component c, object[] values)> pending = new List<(Component, object[])>();

    /// <summary>Builds a scene: objects first, then every added component's fields.</summary>
    static void Scene(Action build)
    {
        made.Clear();
        build();
        // Wiring waits until every object exists, so a lookup can find objects made after the
        // component.
        foreach (var (c, values) in pending) Wire(c, values);
        pending.Clear();
    }

    /// <summary>
    /// Wraps the builder in Scene so the prefab's components are wired too; go is set inside and
    /// returned to Engine.Prefab.
    /// </summary>
    static GameObject Prefab(Func<GameObject> build)
    {
        GameObject go = null;
        return Engine.Prefab(() =>
        {
            Scene(() => go = build());
            return go;
        });
    }

    static GameObject Obj(string name, GameObject parent = null, Vector3 pos = default, bool ui = false)
    {
        // UI objects get a RectTransform when created.
        var go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        // worldPositionStays is false, so pos below is local to the parent.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = pos;
        made.Add(go);
        return go;
    }

    /// <summary>
    /// First match in creation order, so a repeated name such as btnClose resolves to the earliest;
    /// throws if no object of that name was made in this build.
    /// </summary>
    static GameObject Named(string name) => made.First(g => g.name == name);

    /// <summary>A box collider with its tag, and the given components (or one set up by a lambda).</summary>
    static GameObject Box(GameObject go, string tag, bool trigger, Vector3 size, params object[] components)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        if (tag != null) go.tag = tag;
        // Traffic goes on layer 10, which the time pickup ignores.
        if (tag == "AI") go.layer = 10;
        foreach (var c in components)
        {
            // A Type adds that component. For a lambda, its parameter type says which component to
            // add, and the new component is passed to it: (SpawnCar s) => s.way = … adds a
            // SpawnCar and sets way.
            if (c is Type t) Add(go, t);
            else
            {
                var setUp = (Delegate)c;
                setUp.DynamicInvoke(Add(go, setUp.Method.GetParameters()[0].ParameterType));
            }
        }
        return go;
    }

    /// <summary>Adds a component; game scripts get their Inspector fields set when the build ends.</summary>
    static Component Add(GameObject go, Type type, params object[] values)
    {
        var c = go.AddComponent(type);
        // Only types from outside the engine assembly, the game's scripts, are queued for Wire;
        // BoxCollider, Image and the like stay as added.
        if (type.Assembly != typeof(GameObject).Assembly) pending.Add((c, values));
        return c;
    }

    static T Add<T>(GameObject go, params object[] values) where T : Component => (T)Add(go, typeof(T), values);

    /// <summary>
    /// A view: its holder with the component and, under it, the panel (ViewObject), hidden unless
    /// open, with the children listed.
    /// </summary>
    static void View<T>(string name, string children, object values = null, bool open = false) where T : ViewMono
    {
        var holder = Obj(name, ui: true);
        var panel = Obj("Panel", holder, ui: true);
        Ui(null, panel, children);
        panel.SetActive(open);
        // Both value objects reach Wire and merge into one dictionary, so they must not share a
        // property name.
        Add<T>(holder, new { ViewObject = panel }, values);
    }

    /// <summary>
    /// UI children from a list of paths ("imgSign/btnSign0"); the first part of a path is one made
    /// before in this list, or new under root. A part starting with '-' starts hidden. Each new
    /// object gets components by its name: btn* an Image and a Button, txt* a Text, img* an Image,
    /// drop* a Dropdown.
    /// </summary>
    static GameObject Ui(string name, GameObject root, string paths)
    {
        // With no root given, a new UI object with the given name becomes the root.
        root ??= Obj(name, ui: true);
        // Every object this call makes, by name at any depth, so a later path can start from any
        // of them.
        var here = new Dictionary<string, GameObject>();
        foreach (var path in paths.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            GameObject at = null;
            foreach (var part in path.Split('/'))
            {
                var n = part.TrimStart('-');
                // The first part is found only among objects made earlier in this call; later
                // parts are direct children found with transform.Find.
                var go = at == null ? here.GetValueOrDefault(n) : at.transform.Find(n)?.gameObject;
                if (go == null)
                {
                    here[n] = go = Obj(n, at ?? root, ui: true);
                    if (n.StartsWith("btn")) { go.AddComponent<Image>(); go.AddComponent<Button>(); }
                    else if (n.StartsWith("txt")) go.AddComponent<Text>();
                    else if (n.StartsWith("img")) go.AddComponent<Image>();
                    else if (n.StartsWith("drop")) go.AddComponent<Dropdown>();
                }
                // A '-' only hides: "-imgCrashed/btnCancel imgCrashed/btnFree" hides imgCrashed
                // once, and the second path leaves it hidden.
                if (part.StartsWith("-")) go.SetActive(false);
                at = go;
            }
        }
        return root;
    }

    /// <summary>
    /// Under("a", "b c") gives "a/b a/c "; the trailing space is harmless because paths are split
    /// with empty entries removed.
    /// </summary>
    static string Under(string parent, string names) =>
        string.Concat(names.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(n => parent + "/" + n + " "));

    /// <summary>
    /// Both ends are included: Seq("btnSign", 0, 3) gives btnSign0 to btnSign3.
    /// </summary>
    static string Seq(string name, int from, int to) =>
        string.Concat(Enumerable.Range(from, to - from + 1).Select(i => name + i + " "));

    static Sprite[] Sprites(int n) => Enumerable.Range(0, n).Select(i => new Sprite { name = "Sprite" + i }).ToArray();

    /// <summary>
    /// Sets a game script's fields as the Inspector would: the values given by name, then each
    /// public or [SerializeField] field (not [HideInInspector]) from the object of that name (any
    /// case; under the component first, then in the whole build); an array from NAME0, NAME1...;
    /// a missing engine component is added to that object. Values given as a Func are made here,
    /// once every object exists. Art fields left empty get placeholders,
    /// and an engine component field (not a Transform) with no object of its name takes the one on
    /// the component's own object.
    /// </summary>
    static void Wire(Component c, object[] values)
    {
        // A Func<object> value is run now; each remaining value's properties become name-value
        // pairs, and ToDictionary throws if two values share a property name.
        var given = values.Select(v => v is Func<object> later ? later() : v).Where(v => v != null).SelectMany(v => v.GetType().GetProperties().Select(p => (p.Name, v: p.GetValue(v))))
            .ToDictionary(p => p.Name, p => p.v);
        // Walks up the game's own classes to the first engine base class, so fields of game base
        // classes such as ViewMono are set too; DeclaredOnly keeps each field to the level that
        // declares it.
        for (var t = c.GetType(); t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // A given value is set even on a private field the Inspector would not show.
                if (given.TryGetValue(f.Name, out var v)) f.SetValue(c, v);
                else if (f.IsPublic ? !f.IsDefined(typeof(HideInInspector)) : f.IsDefined(typeof(SerializeField)))
                {
                    v = Lookup(c, f.Name, f.FieldType);
                    // Fallbacks apply only when the lookup found nothing, the field is still null
                    // and its type is a Unity Object: art types get a fresh instance, engine
                    // components other than Transform get the one on the component's own object,
                    // and anything else stays null.
                    if (v == null && f.GetValue(c) == null && typeof(Object).IsAssignableFrom(f.FieldType))
                        v = f.FieldType == typeof(Sprite) || f.FieldType == typeof(AudioClip) || f.FieldType == typeof(Material)
                            || f.FieldType == typeof(Texture2D)
                            ? Activator.CreateInstance(f.FieldType)
                            : f.FieldType.Assembly == typeof(GameObject).Assembly && typeof(Component).IsAssignableFrom(f.FieldType)
                                && !typeof(Transform).IsAssignableFrom(f.FieldType) ? c.GetComponent(f.FieldType) : null;
                    if (v != null) f.SetValue(c, v);
                }
            }
    }

    static object Lookup(Component c, string name, Type type)
    {
        if (type.IsArray)
        {
            var items = new List<object>();
            // An array collects name0, name1 and so on until the first index with no match:
            // btnSign0 to btnSign3 give four items, and a gap ends the array early.
            for (object o; (o = Lookup(c, name + items.Count, type.GetElementType())) != null;) items.Add(o);
            if (items.Count == 0) return null;
            var array = Array.CreateInstance(type.GetElementType(), items.Count);
            for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
            return array;
        }
        // Only GameObject and component fields are found by name; other types get null.
        if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)) return null;
        bool Is(GameObject g) => string.Equals(g.name, name, StringComparison.OrdinalIgnoreCase);
        // Searches its own hierarchy first, inactive objects included since panels start hidden,
        // then the whole build, comparing names without case; so OverView's txtTitle is its own,
        // not ShareView's.
        var go = c.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).FirstOrDefault(Is) ?? made.FirstOrDefault(Is);
        if (go == null || type == typeof(GameObject)) return go;
        // A missing engine component is added to the found object; a missing game script gives
        // null.
        return go.GetComponent(type) ?? (type.Assembly == typeof(GameObject).Assembly ? go.AddComponent(type) : null);
    }
}
