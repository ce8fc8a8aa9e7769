// The host's part: builds in code the scenes that Unity would load, with the objects, names, tags and
// field values that the scripts look up. Art (textures, clips, materials) is a blank placeholder.
using System.Collections.Generic;
using System.Linq;
using TalroDor;
using TalroDor.VSRATE;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Objects are created the moment a scene loads, and each is recorded by name, so lookups can reach
/// inactive ones that GameObject.Find would miss.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Maps a name to the last object created with it; Obj overwrites on reuse, and Build clears it
    /// at every scene load.
    /// </summary>
    public static readonly Dictionary<string, GameObject> Named = new Dictionary<string, GameObject>();
    static bool registered;

    // Objective, seconds, kills, objects destroyed, eats, checkpoints: quest i is level i + 1.
    static readonly (string, int, int, int, int, int)[] Quests =
    {
        ("Swim through the two rings.", 120, 0, 0, 0, 2),
        ("Eat two fish.", 0, 0, 0, 2, 0),
        ("Kill two sharks.", 90, 2, 0, 0, 0),
        ("Wreck the marked building and free your friend.", 0, 0, 1, 0, 0),
        ("Kill three sharks.", 0, 3, 0, 0, 0),
        ("Eat three fish with your friend.", 0, 0, 0, 3, 0),
        ("Find your two friends.", 0, 0, 0, 0, 2),
        ("Kill three sharks in time.", 120, 3, 0, 0, 0),
        ("Eat three fish.", 0, 0, 0, 3, 0),
        ("Kill four sharks with your friends.", 0, 4, 0, 0, 0),
        ("Kill four sharks with your friends.", 0, 4, 0, 0, 0),
        ("Wreck the marked car.", 0, 0, 1, 0, 0),
        ("Free the dolphin from the net.", 0, 0, 0, 0, 1),
        ("Eat four fish in time.", 100, 0, 0, 4, 0),
        ("Kill five sharks.", 0, 5, 0, 0, 0),
        ("Swim through the two rings.", 150, 0, 0, 0, 2),
        ("Sink the marked boat.", 0, 0, 1, 0, 0),
        ("Eat five fish.", 0, 0, 0, 5, 0),
        ("Wreck two jet skis.", 0, 0, 2, 0, 0),
        ("Set off the two mines.", 0, 0, 0, 0, 2),
        ("Kill five insects.", 0, 5, 0, 0, 0),
        ("Kill five insects.", 0, 5, 0, 0, 0),
        ("Kill six sharks with your friends.", 0, 6, 0, 0, 0),
        ("Swim through the three rings.", 180, 0, 0, 0, 3),
        ("Wreck the two buildings.", 0, 0, 2, 0, 0),
    };

    public static void Register()
    {
        // The flag keeps the sceneLoaded handler from being added twice, which would build each
        // scene's objects twice.
        if (registered) return;
        registered = true;
        SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
    }

    /// <summary>Loads the scene at the end of one frame, as a running game would; its objects are awake, not started.</summary>
    public static void Load(string scene)
    {
        Register();
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    /// <summary>The object of that name built for the scene, else an active one found by name.</summary>
    public static GameObject Find(string name)
    {
        GameObject go;
        // The second test is Unity's null check, so a destroyed entry falls back to
        // GameObject.Find, which finds only active objects; an inactive panel is reachable only
        // while its entry lives.
        return Named.TryGetValue(name, out go) && go ? go : GameObject.Find(name);
    }

    static void Build(string scene)
    {
        // Clearing first keeps names from the previous scene from resolving to its destroyed
        // objects.
        Named.Clear();
        if (scene == "MainMenu") MainMenu();
        else if (scene == "Loading") SceneManager.LoadScene("Game");
        else if (scene == "Game") Game();
    }

    /// <summary>
    /// The parent is set before localPosition, so x, y and z are relative to the parent; activation
    /// comes last, after the tag and position.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, string tag = null, bool active = true, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (parent) go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector3(x, y, z);
        if (tag != null) go.tag = tag;
        go.SetActive(active);
        Named[name] = go;
        return go;
    }

    static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    static Text Label(string name, GameObject parent) { return Add<Text>(Obj(name, parent)); }

    /// <summary>
    /// The Image is added on the button's own object and assigned as the button's image.
    /// </summary>
    static Button Btn(string name, GameObject parent, bool interactable = true)
    {
        Button b = Add<Button>(Obj(name, parent));
        b.image = Add<Image>(b.gameObject);
        b.interactable = interactable;
        return b;
    }

    /// <summary>
    /// Colliders are triggers unless false is passed, as it is for the ground, buildings, vehicles
    /// and the torch.
    /// </summary>
    static T Collide<T>(GameObject go, bool trigger = true) where T : Collider
    {
        T c = Add<T>(go);
        c.isTrigger = trigger;
        return c;
    }

    /// <summary>
    /// Always three textures, named prefix plus index, so Art("Hair") gives Hair0, Hair1 and Hair2.
    /// </summary>
    static Texture[] Art(string prefix) { return Enumerable.Range(0, 3).Select(i => new Texture { name = prefix + i }).ToArray(); }

    /// <summary>
    /// Each slot gets a new Material, so the count only sets how many material slots the renderer
    /// has.
    /// </summary>
    static SkinnedMeshRenderer Skin(string name, GameObject parent, int materials)
    {
        SkinnedMeshRenderer r = Add<SkinnedMeshRenderer>(Obj(name, parent));
        r.materials = Enumerable.Range(0, materials).Select(i => new Material()).ToArray();
        return r;
    }

    static void MainMenu()
    {
        Add<AdsSequence>(Obj("AdsSequence")).NoInternet = true;
        Add<LevelManger>(Obj("LevelManger"));
        Add<gameStartPoint>(Obj("StartPoint"));
        GameObject canvas = Obj("ShopCanvas");
        inappurchase shop = Add<inappurchase>(Obj("Shop"));
        // The shop's panels and popup are built inactive under one canvas, while the buy and play
        // buttons start active.
        shop.buyy = Obj("BuyBtn", canvas);
        shop.BuyPnl = Obj("BuyPnl", canvas, active: false);
        shop.ChooseGamePnl = Obj("ChooseGamePnl", canvas, active: false);
        shop.popUpMsg = Obj("PopUpMsg", canvas, active: false);
        Label("PopUpText", shop.popUpMsg);
        shop.playbtn = Obj("PlayBtn", canvas);
        shop.InAppCamera = Obj("InAppCamera");
        Add<Camera>(shop.InAppCamera);
        shop.PlatefomAnimator = Add<Animator>(Obj("Platform"));
        shop.scoretxt = Label("ScoreText", canvas);
        shop.Playerprice = Label("PriceText", canvas);
        shop.nameInInApp = Label("NameText", canvas);
        shop.watchVideoPanel = Obj("WatchVideoPnl", canvas, active: false);
        // An empty list of camera positions, not null.
        shop.camPos = new Transform[0];
        for (int p = 0; p < 3; p++)
        {
            // Three character models are built inactive under the platform whose Animator the shop
            // holds.
            GameObject model = Obj("Character" + p, shop.PlatefomAnimator.gameObject, active: false);
            // Fills slots 0 to 2 of the shop's own playerData array; prices rise by 1500 per
            // character and 500 per outfit, so character 1 costs 1500, 2000 and 2500.
            shop.playerData[p] = new playerSetting
            {
                Player = model,
                PlayerBody = Skin("Body" + p, model, 2),
                Bikini = Skin("Bikini" + p, model, 1),
                playerTexture = Art("Character" + p + "Outfit"),
                HairTextures = Art("Character" + p + "Hair"),
                BikiniTextures = Art("Character" + p + "Bikini"),
                prices = new[] { p * 1500, p * 1500 + 500, p * 1500 + 1000 },
            };
        }
    }

    static void Game()
    {
        // The QuestManager is created first; the objects built after it are wired into its fields.
        QuestManager qm = Add<QuestManager>(Obj("QuestManager"));

        GameObject player = Obj("Player", tag: "Player");
        Add<StatusC>(player);
        Add<AttackTriggerC>(player);
        Add<Animator>(player);
        Add<CharacterController>(player);
        // The player's trigger capsule and GamePlay sit on a child, PlayerBody, not on the tagged
        // Player object itself.
        GameObject body = Obj("PlayerBody", player);
        Collide<CapsuleCollider>(body);
        GamePlay gamePlay = Add<GamePlay>(body);
        gamePlay.OtherCam = Obj("OtherCam", player);
        Add<Camera>(gamePlay.OtherCam);
        // FoodInMouth sits one unit ahead of the player along local z.
        gamePlay.FoodInMouth = Obj("FoodInMouth", player, z: 1).transform;
        gamePlay.HitParticles = Obj("HitParticles", player, active: false);
        gamePlay.BloodEffect = Obj("BloodEffect", player, active: false).transform;
        gamePlay.AttackAnim = new AnimationClip { name = "Attack" };
        // A one-element array; StatusC.Death checks membership in it to tell the player's death
        // from an enemy's.
        qm.Player = new[] { player };
        qm.PlayerSkin = Skin("PlayerSkin", player, 2);
        qm.BikiniSkin = Skin("BikiniSkin", player, 1);
        qm.PlayerTextures = Art("Outfit");
        qm.HairTextures = Art("Hair");
        qm.BikiniTextures = Art("Bikini");

        // Tagged MainCamera, so Camera.main finds it.
        qm.MainCam = Obj("MainCam", tag: "MainCamera");
        Add<Camera>(qm.MainCam);
        Add<RFX4_CameraShake>(qm.MainCam);
        Obj("UnderWaterEffect", qm.MainCam);
        // Only the underwater effect starts active; the out-of-water one is inactive.
        gamePlay.OutWaterEffect = Obj("OutWaterEffect", qm.MainCam, active: false);

        // Each HUD counter panel gets a child Text label that the quest manager holds.
        qm.MainCanvas = Obj("MainCanvas");
        qm.GameBtns = Obj("GameBtns", qm.MainCanvas);
        qm.pauseBtn = Btn("PauseBtn", qm.GameBtns);
        qm.EnergyBallAttackBtn = Btn("EnergyBallAttackBtn", qm.GameBtns);
        qm.mapPnl = Obj("MapPnl", qm.MainCanvas);
        Add<MapCanvasController>(qm.mapPnl);
        qm.QuestPanel = Obj("QuestPanel", qm.MainCanvas);
        Add<Animator>(qm.QuestPanel);
        qm.QuestDiscription = Label("QuestText", qm.QuestPanel);
        qm.EatsPnl = Obj("EatsPnl", qm.MainCanvas);
        qm.C_Eats = Label("EatsText", qm.EatsPnl);
        qm.TargetPnl = Obj("TargetPnl", qm.MainCanvas);
        qm.C_Target = Label("TargetText", qm.TargetPnl);
        qm.killsPnl = Obj("KillsPnl", qm.MainCanvas);
        qm.C_Kills = Label("KillsText", qm.killsPnl);
        qm.TimePnl = Obj("TimePnl", qm.MainCanvas);
        qm.C_Time = Label("TimeText", qm.TimePnl);
        qm.CurrentScore = Label("ScoreText", qm.MainCanvas);

        qm.PopUpCanvas = Obj("PopUpCanvas");
        // Every popup panel starts inactive except the two native-ad panels.
        qm.InstructionPanel = Obj("InstructionPanel", qm.PopUpCanvas, active: false);
        Obj("FreeModeHint", qm.InstructionPanel, active: false);
        qm.InstructionalDiscription = Label("InstructionText", qm.InstructionPanel);
        Add<AudioSource>(qm.InstructionalDiscription.gameObject);
        Btn("OkBtn", qm.InstructionPanel);
        qm.SuccessPanel = Obj("SuccessPanel", qm.PopUpCanvas, active: false);
        qm.scoreOnSuccess = Label("SuccessScore", qm.SuccessPanel);
        // The next-level and resume buttons start non-interactable; the double-reward button is
        // interactable.
        qm.nextLevelBtn = Btn("NextLevelBtn", qm.SuccessPanel, false);
        qm.DblRwrd = Btn("DoubleRewardBtn", qm.SuccessPanel);
        qm.QuestEndPanel = Obj("QuestEndPanel", qm.PopUpCanvas, active: false);
        qm.pausePanel = Obj("PausePanel", qm.PopUpCanvas, active: false);
        qm.resumeBtn = Btn("ResumeBtn", qm.pausePanel, false);
        qm.RevivePanel = Obj("RevivePanel", qm.PopUpCanvas, active: false);
        qm.FailurePanel = Obj("FailurePanel", qm.PopUpCanvas, active: false);
        qm.scoreOnFail = Label("FailScore", qm.FailurePanel);
        qm.ResetTimePnl = Obj("ResetTimePnl", qm.PopUpCanvas, active: false);
        qm.nativePnl = Obj("NativePnl", qm.PopUpCanvas);
        Add<FbNativeAd>(qm.nativePnl);
        qm.AdmobNativepnl = Obj("AdmobNativePnl", qm.PopUpCanvas);
        Add<AdmobNativeAd>(qm.AdmobNativepnl);
        qm.IAPCanvas = Obj("IAPCanvas", active: false);

        qm.RateUsPanel = Obj("RateUsPanel", qm.PopUpCanvas, active: false);
        Add<ButtonRateUs>(Obj("RateBtn", qm.RateUsPanel));
        Add<ButtonSendEmail>(Obj("EmailBtn", qm.RateUsPanel));
        Add<ButtonClose>(Obj("CloseBtn", qm.RateUsPanel));
        Add<GraphicIgnoreRaycast>(Obj("RateBackground", qm.RateUsPanel));
        RateUsManager rateUs = Add<RateUsManager>(Obj("RateUs", qm.PopUpCanvas));
        rateUs.RateUsWindow = qm.RateUsPanel;
        rateUs.RateUsURL = "https://play.example/store/apps/details?id=game";
        rateUs.Email = "support@game.example";
        Add<ButtonShowRatingWindows>(Obj("ShowRateBtn", qm.MainCanvas)).text = Label("ShowRateText", qm.MainCanvas);
        Add<OpenMoreGames>(Obj("MoreGamesBtn", qm.MainCanvas));

        qm.TutorialPnl = Obj("TutorialPnl", qm.PopUpCanvas, active: false);
        Tutorial tutorial = Add<Tutorial>(qm.TutorialPnl);
        // Parallel arrays, so entry i pairs controls[i] with hints[i]; the controls go under
        // GameBtns and their hands, inactive, under the tutorial panel.
        string[] controls = { "Joystick", "AttackBtn", "EatBtn", "SpecialBtn", "MapBtn" };
        string[] hints = { "Swim with the joystick.", "Tap to bite.", "Tap to eat a fish.", "Tap for the energy ball.", "Tap to open the map." };
        for (int i = 0; i < 5; i++)
        {
            // Writes into the tutorial's own ins array, which needs at least five slots.
            tutorial.ins[i] = new BtnsInfo { Obj = Obj(controls[i], qm.GameBtns), animatedHand = Obj("Hand" + i, qm.TutorialPnl, active: false), info = hints[i] };
        }
        tutorial.DialoguesPnl = Obj("DialoguesPnl", qm.TutorialPnl, active: false);
        tutorial.DialogueBox = Label("DialogueText", tutorial.DialoguesPnl);
        // No dialogue lines: an empty array, not null.
        tutorial.dialogue = new string[0];
        tutorial.InfoPnl = Obj("InfoPnl", qm.TutorialPnl, active: false);
        tutorial.Discription = Label("TutorialText", tutorial.InfoPnl);
        tutorial.Nextbtn = Obj("NextBtn", qm.TutorialPnl, active: false);

        // One idle clip and one swim clip are shared by every friend.
        AnimationClip idle = new AnimationClip { name = "Idle" }, swim = new AnimationClip { name = "Swim" };
        // Free mode is parked inactive 500 units back along z, with two fish.
        qm.FreeMode = Obj("FreeMode", active: false, z: -500);
        for (int k = 0; k < 2; k++) Fish("FreeFish" + k, qm.FreeMode, k);
        // The two starting companions have no parent and follow from the start, but Friend builds
        // them inactive.
        qm.Friends = new[] { Friend("Friend1", null, player, idle, swim, true), Friend("Friend2", null, player, idle, swim, true) };
        qm.Fishes = new GameObject[0];

        // One Quests entry per tuple, so index i is Level(i + 1); its Level object is inactive and
        // 100 units further along x, so Level3 sits at x = 200.
        qm.Quest = new Quests[Quests.Length];
        for (int i = 0; i < Quests.Length; i++)
        {
            var q = Quests[i];
            GameObject level = Obj("Level" + (i + 1), active: false, x: i * 100);
            qm.Quest[i] = new Quests { Objective = q.Item1, TimeToComplete = q.Item2, KillsInLevel = q.Item3, ObjectsDestroyInLevel = q.Item4, EatsInLevel = q.Item5, CheckPointsInLevel = q.Item6, Level = level };
            // Object names use the 0-based index, so Level3's two sharks are Shark2_0 and
            // Shark2_1.
            string id = i + "_";
            // Only index 3 gets this follower: active inside the level, but not following yet.
            if (i == 3) Friend("Follower3", level, player, idle, swim, false).SetActive(true);
            // One object per counted goal: a shark per required kill, a fish per required eat, and
            // a point per required checkpoint, so index 4 gets three sharks.
            for (int k = 0; k < q.Item3; k++) Enemy("Shark" + id + k, level, k);
            for (int k = 0; k < q.Item5; k++) Fish("Fish" + id + k, level, k);
            // The kind of point depends on the index: friends at 6, the dolphin at 12, mines at
            // 19, and rings tagged CheckPoint otherwise.
            for (int k = 0; k < q.Item6; k++)
            {
                GameObject point;
                if (i == 6) point = Friend("Friend" + id + k, level, player, idle, swim, false);
                else if (i == 12)
                {
                    // Index 12 needs one checkpoint, so this runs once; the dolphin and the net
                    // share a position, and the dolphin's patrol starts disabled with the net as
                    // its target.
                    point = Obj("Dolphin12", level, x: 5, z: 10);
                    PatrollingAiC patrol = Add<PatrollingAiC>(point);
                    patrol.enabled = false;
                    patrol.Target = Obj("Net12", level, x: 5, z: 10);
                }
                else if (i == 19)
                {
                    // Each mine targets the Player tag, has DestroyMe set and holds an inactive
                    // blast child.
                    point = Obj("Mine" + id + k, level, x: k * 10, z: 10);
                    CollideAndKill mine = Add<CollideAndKill>(point);
                    mine.TargetTag = "Player";
                    mine.DestroyMe = true;
                    mine.HitEffect = Obj("Blast" + id + k, point, active: false);
                }
                else point = Obj("Ring" + id + k, level, "CheckPoint", x: k * 10, z: 10);
                // Friend points are built inactive, so every point is switched on here.
                point.SetActive(true);
                // Friend points already carry a CharacterController, which is a Collider, so they
                // get no BoxCollider; other points without a collider get a trigger box.
                if (!point.GetComponent<Collider>()) Collide<BoxCollider>(point);
                // Each point gets a map marker child three units above it.
                Add<MapMarker>(Obj(point.name + "Marker", point, y: 3));
            }
            // Index 3 builds one marked building; index 24 builds an unmarked one plus a second
            // that holds Follower24.
            if (i == 3 || i == 24) Building("Building" + id + 0, level, i == 3, null);
            if (i == 24) Building("Building" + id + 1, level, false, Friend("Follower24", null, player, idle, swim, false));
            if (i == 11)
            {
                // The car at index 11 is marked, has a fire effect, a rider child, a kinematic
                // rigidbody and three waypoints that form an L: (0, 0, 0), (0, 0, 20), (20, 0, 20)
                // relative to the level.
                GameObject car = Vehicle("Vehicle11", level, true, true);
                Add<AIsetC>(Obj("Rider11", car));
                Add<Rigidbody>(car).isKinematic = true;
                VehicleMovement move = Add<VehicleMovement>(car);
                move.wayPoints = new[] { Obj("WayPoint11_0", level).transform, Obj("WayPoint11_1", level, z: 20).transform, Obj("WayPoint11_2", level, x: 20, z: 20).transform };
            }
            if (i == 16) Vehicle("Boat16", level, true, false);
            // Two unmarked jet skis without fire effects, Jet_Ski18_0 and Jet_Ski18_1.
            if (i == 18) for (int k = 0; k < 2; k++) Vehicle("Jet_Ski" + id + k, level, false, false);
        }

        GameObject ground = Obj("Ground", y: -1);
        // A solid box 100000 units wide centred at y = -1, so its top face is at y = -0.5.
        Collide<BoxCollider>(ground, false).size = new Vector3(100000, 1, 100000);
        // Enemy prototypes for the spawners: the shark is tagged Enemy, the insect insect, and the
        // insect's sting collider starts disabled.
        GameObject shark = Engine.Prefab(Obj("SharkPrefab", tag: "Enemy"));
        Add<StatusC>(shark);
        Add<AIsetC>(shark);
        Add<CharacterController>(shark);
        GameObject insect = Engine.Prefab(Obj("InsectPrefab", tag: "insect"));
        Add<StatusC>(insect);
        Add<CharacterController>(insect);
        Add<CapsuleCollider>(Obj("InsectSting", insect)).enabled = false;

        GameObject spawnSystem = Obj("SpawnSystem");
        Add<SpawnSystem>(spawnSystem);
        // The spawner is a child of SpawnSystem, which finds its spawners among its children and
        // treats each spawner's children as spawned enemies.
        spawnEnemy spawner = Add<spawnEnemy>(Obj("Spawner", spawnSystem));
        spawner.enemy = new[] { shark, insect };
        spawner.spawnPoints = new[] { Obj("SpawnPoint0", x: 30, z: 30).transform, Obj("SpawnPoint1", x: -30, z: 30).transform };
        spawner.SpawnLimit = 3;
        EnemySpawnerScript enemySpawner = Add<EnemySpawnerScript>(Obj("EnemySpawner"));
        // Writes slot 0 of the spawner script's own enemyToSpawn array: sharks only, with radius
        // 60.
        enemySpawner.enemyToSpawn[0] = new EnemySpawnerScript.EnemyData { Enemies = new[] { shark }, Radius = 60 };
        // Two activators, both with Activetime 5: r = 0 gives EnemyActivator with Eel0 to Eel3, r
        // = 1 gives RandomEnemyActivator with RandomEnemy set and Ray0 to Ray3; all eight enemies
        // are unparented and inactive.
        for (int r = 0; r < 2; r++)
        {
            ActiveEnemyAfterTime activator = Add<ActiveEnemyAfterTime>(Obj(r == 0 ? "EnemyActivator" : "RandomEnemyActivator"));
            activator.Activetime = 5;
            activator.RandomEnemy = r == 1;
            activator.Enemy = Enumerable.Range(0, 4).Select(k => Enemy((r == 0 ? "Eel" : "Ray") + k, null, k, false)).ToArray();
        }

        GameObject jellyfish = Obj("Jellyfish", x: 10, z: -10);
        Collide<BoxCollider>(jellyfish);
        // A trigger box with DoKill set, aimed at the Player tag.
        CollideAndKill sting = Add<CollideAndKill>(jellyfish);
        sting.TargetTag = "Player";
        sting.DoKill = true;
        sting.HitEffect = Obj("StingEffect", jellyfish, active: false);

        GameObject exploder = Obj("Exploder");
        Add<Exploder.ExploderObject>(exploder);
        Add<Exploder.Utils.ExploderSingleton>(exploder);
        GameObject hammerhead = Obj("Hammerhead");
        Add<Animator>(hammerhead);
        Add<Hammerhead>(hammerhead);
        SoundManager sound = Add<SoundManager>(Obj("SoundManager"));
        Add<AudioSource>(sound.gameObject);
        sound.WoodSound = new AudioClip { name = "Wood" };
        sound.MetalSound = new AudioClip { name = "Metal" };
        sound.GrassSound = new AudioClip { name = "Grass" };
        sound.TreeSound = new AudioClip { name = "Tree" };
        sound.BuildingHitSound = new AudioClip { name = "BuildingHit" };
        sound.CarHitSound = new AudioClip { name = "CarHit" };
        // Bullet, Cube, Torch, Barrel and Food are single objects at negative x; the torch's box
        // is solid, the others are triggers, and the barrel carries the CanBurn tag.
        GameObject bullet = Obj("Bullet", x: -20);
        Collide<BoxCollider>(bullet);
        Add<Bullet>(bullet);
        Collide<BoxCollider>(Obj("Cube", x: -20, z: 5));
        GameObject torch = Obj("Torch", x: -30);
        Collide<BoxCollider>(torch, false);
        Add<burnObjects>(torch).firePrefab = Engine.Prefab(Obj("FirePrefab"));
        Collide<BoxCollider>(Obj("Barrel", tag: "CanBurn", x: -30, z: 3));
        GameObject food = Obj("Food", x: -40);
        Collide<BoxCollider>(food);
        Add<Animation>(food);
        Add<FoodScript>(food);
        // LookCam sits 10 units up and targets the player.
        Add<CameraLookAt>(Obj("LookCam", y: 10)).target = player.transform;
        Obj("Master", tag: "Master");
        Add<GameController>(Obj("GameController"));
        Add<Arrow>(Obj("Arrow"));
        Add<Findable>(Obj("Findable"));
    }

    /// <summary>
    /// Fish are tagged Fish, spaced 3 units apart on x and placed 8 units along z.
    /// </summary>
    static void Fish(string name, GameObject parent, int k)
    {
        GameObject fish = Obj(name, parent, "Fish", x: k * 3, z: 8);
        Add<MyPatrollingAIScript>(fish);
        Add<CharacterMotorC>(fish);
        Add<CharacterController>(fish);
    }

    /// <summary>
    /// Looks up Player through Scenes.Find, so the player must be built first; Game builds it
    /// before any level or activator enemy.
    /// </summary>
    static GameObject Enemy(string name, GameObject level, int k, bool active = true)
    {
        GameObject e = Obj(name, level, "Enemy", active, x: k * 4, z: 15);
        Add<StatusC>(e);
        Add<AIsetC>(e).followTarget = Scenes.Find("Player").transform;
        Add<CharacterController>(e);
        return e;
    }

    /// <summary>A companion: inactive, and not yet recruited unless it follows from the start.</summary>
    static GameObject Friend(string name, GameObject parent, GameObject master, AnimationClip idle, AnimationClip swim, bool follows)
    {
        // Built inactive, tagged Friend, 3 units along x from its parent.
        GameObject friend = Obj(name, parent, "Friend", false, x: 3);
        Add<CharacterMotorC>(friend);
        Add<CharacterController>(friend);
        Add<Animation>(friend);
        Add<Animator>(friend);
        FollowPlayer follow = Add<FollowPlayer>(friend);
        follow.master = master.transform;
        follow.idleAnimation = idle;
        follow.movingAnimation = swim;
        // The follows flag only switches FollowPlayer on or off; the master and both clips are set
        // either way.
        follow.enabled = follows;
        return friend;
    }

    static void Building(string name, GameObject level, bool marked, GameObject follower)
    {
        // Buildings are solid boxes 20 units along x and z in the level, with 100 health, 200
        // reward points and a disabled Animator.
        GameObject building = Obj(name, level, "Building", x: 20, z: 20);
        Add<Animator>(building).enabled = false;
        Collide<BoxCollider>(building, false);
        VehicleHealth health = Add<VehicleHealth>(building);
        health.Health = 100;
        health.RewardPoints = 200;
        if (marked) health.PointingTarget = Target(name, level);
        if (follower)
        {
            // The follower is moved under the building and activated, so it moves with the
            // building.
            follower.transform.SetParent(building.transform);
            follower.SetActive(true);
        }
    }

    static GameObject Vehicle(string name, GameObject level, bool marked, bool effect)
    {
        // Vehicles are solid boxes at (-20, 0, 20) in the level with 100 health; their
        // DestroyObjectC starts disabled with a duration of 2, and only vehicles built with effect
        // get an inactive fire child.
        GameObject vehicle = Obj(name, level, "Vehicle", x: -20, z: 20);
        Collide<BoxCollider>(vehicle, false);
        VehicleHealth health = Add<VehicleHealth>(vehicle);
        health.Health = 100;
        if (marked) health.PointingTarget = Target(name, level);
        DestroyObjectC wreck = Add<DestroyObjectC>(vehicle);
        wreck.enabled = false;
        wreck.duration = 2;
        if (effect) wreck.DestroyEffect = Obj(name + "Fire", vehicle, active: false);
        return vehicle;
    }

    static GameObject Target(string name, GameObject level)
    {
        // The target lies at the level's local (0, 5, 0), not above the building or vehicle it
        // marks, and its AudioSource gets a Crash clip.
        GameObject target = Obj(name + "Target", level, y: 5);
        Add<AudioSource>(target).clip = new AudioClip { name = "Crash" };
        return target;
    }
}
