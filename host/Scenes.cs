/*
 * Builds the two scenes the host loads, as builders that SceneManager runs after destroying the
 * previous scene's objects. Register gives them build indexes in order: "Start" is 0 and
 * "GamePlay" is 1. The helpers create objects while SceneManager.building is set, so no Awake runs
 * until a builder returns, which lets each builder add a script first and wire its fields
 * afterwards. Textures and materials live in static fields, so the same instances, with any
 * changes the game made to them, survive every scene load.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scenes "Start" (0) and "GamePlay" (1), built as the editor would save them: the objects, the
/// scripts on them and the fields wired as in the Inspector. Materials and textures are assets, made
/// once and kept across scene loads.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Four textures per part, in the outfit order default, orange, black, white, named like
    /// "top_orange"; index 0 is the default outfit.
    /// </summary>
    public static readonly Texture[] tops = Textures("top"), bottoms = Textures("bottom");
    /// <summary>
    /// The clothes materials start on the default textures, and both paint materials start white
    /// with alpha 0.
    /// </summary>
    public static readonly Material[] materials =
    {
        new Material { name = "clothesTop", mainTexture = tops[0] },
        new Material { name = "clothesBottom", mainTexture = bottoms[0] },
        new Material { name = "paint1", color = new Color(1, 1, 1, 0) },
        new Material { name = "paint2", color = new Color(1, 1, 1, 0) },
    };
    /// <summary>
    /// Each tag becomes a mission point object that has that tag as both its name and its tag, so
    /// host commands can name it directly.
    /// </summary>
    public static readonly string[] missionTags =
    {
        "bookPoint", "puncture", "inStore", "warning", "BMXpoint", "plantPoint", "paintPoint",
        "finalPoint", "BMXpoint1", "finalPoint1", "recorderPoint", "Fail",
    };

    static Texture[] Textures(string part) =>
        new[] { "default", "orange", "black", "white" }.Select(o => new Texture { name = part + "_" + o }).ToArray();

    static bool registered;

    public static void Register()
    {
        // Guards against adding the builders twice, which would append duplicate names and
        // builders after the first two indexes.
        if (registered) return;
        registered = true;
        SceneManager.Register("Start", BuildStart);
        SceneManager.Register("GamePlay", BuildGamePlay);
    }

    /// <summary>
    /// The active state is set before the parent, which matters only outside a build, because
    /// during a build Awaken returns at once. A solid object gets a Collider, which Engine.Contact
    /// needs on both sides before it delivers trigger messages.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged", bool solid = false)
    {
        var g = new GameObject(name) { tag = tag };
        g.SetActive(active);
        g.transform.parent = parent?.transform;
        if (solid) g.AddComponent<Collider>();
        return g;
    }

    /// <summary>
    /// Returns the component rather than the object, so the caller can set its fields in one
    /// expression.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true, bool solid = false) where T : Component, new() =>
        Obj(name, parent, active, solid: solid).AddComponent<T>();

    /// <summary>
    /// The Animator lets show print the bool parameters and trigger counts that scripts set.
    /// </summary>
    static GameObject Animated(string name, GameObject parent = null, bool active = true)
    {
        var g = Obj(name, parent, active);
        g.AddComponent<Animator>();
        return g;
    }

    static void BuildStart()
    {
        Add<AudioSource>("buttonClick");
        Add<EventSystem>("EventSystem");
        Add<ISMediationManager>("ISMediationManager");
        // Only the main menu starts active; the car and level screens start hidden, together with
        // the children they hold.
        GameObject mainMenu = Obj("MainMenuScene"), carScene = Obj("CarSelectionScene", active: false);
        GameObject levelScene = Obj("LevelSelectionScene", active: false);
        GameObject loading = Obj("Loading", active: false), pleaseWait = Obj("pleaseWait", active: false);

        var cars = Add<carSelectionScript>("Cars", carScene);
        // Four children, car0 to car3, sit under Cars and match the four entries of CarPrices by
        // index.
        for (int i = 0; i < 4; i++) Obj("car" + i, cars.gameObject);
        cars.CarPrices = new[] { 0, 1000, 2000, 3000 };
        cars.LeftButton = Obj("LeftButton", carScene);
        cars.RightButton = Obj("RightButton", carScene);
        cars.Locked = Obj("Locked", carScene, false);
        cars.CashText = Add<Text>("CashText", carScene);
        cars.CarPriceText = Add<Text>("CarPriceText", carScene);
        cars.BuyButton = Obj("BuyButton", carScene);
        cars.WatchVideoButton = Obj("WatchVideoButton", carScene);
        cars.BuyDialougebox = Obj("BuyDialougebox", carScene, false);
        cars.NotEnoughCashDialouge = Obj("NotEnoughCashDialouge", carScene, false);
        cars.secondCarVideoButton = Obj("secondCarVideoButton", carScene, false);
        cars.thirdCarVideoButton = Obj("thirdCarVideoButton", carScene, false);
        cars.fourthCarVideoButton = Obj("fourthCarVideoButton", carScene, false);
        cars.Loading = loading;
        cars.MainMenuScene = mainMenu;
        cars.LevelSelectionScene = levelScene;
        cars.CarSelectionScene = carScene;

        var levels = levelScene.AddComponent<levelSelectionScript>();
        // Ten locks named lock1 to lock10, in level order.
        levels.locks = Enumerable.Range(1, 10).Select(i => Obj("lock" + i, levelScene)).ToArray();
        levels.Loading = loading;
        levels.pleaseWait = pleaseWait;
        levels.MainMenuScene = mainMenu;
        levels.LevelSelectionScene = levelScene;
        levels.CarSelectionScene = carScene;
    }

    static void BuildGamePlay()
    {
        Add<EventSystem>("EventSystem");
        Add<ISMediationManager>("ISMediationManager");
        Add<Purchaser>("Purchaser");
        var fading = Add<fadingScript>("Fader");
        // The Animator is added after the script, so the script's animator field is set here by
        // hand.
        fading.animator = fading.gameObject.AddComponent<Animator>();

        var levels = new GameObject[10];
        var starts = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            levels[i] = Obj("Level" + (i + 1));
            starts[i] = Obj("Level" + (i + 1) + "Start", levels[i]);
            // Start points lie 100 units apart along x: Level1Start is at (100, 0, 0) and
            // Level10Start at (1000, 0, 0).
            starts[i].transform.position = new Vector3(100 * (i + 1), 0, 0);
        }
        var manager = Add<levelManager>("LevelManager");
        manager.Levels = levels;
        manager.levelPos = starts;
        manager.Vehicles = Obj("Vehicles");

        var handler = Add<levelhandlerScript>("LevelHandler");
        handler.Levels = levels;
        handler.dressSelectButton = Obj("dressSelectButton");
        handler.dressSelectionDialog = Obj("dressSelectionDialog", active: false);
        handler.BuyDressDialog = Obj("BuyDressDialog", active: false);
        handler.purchaseConfirmation = Obj("purchaseConfirmation", active: false);
        Add<Text>("purchaseConfirmationText", handler.purchaseConfirmation).text = "Outfit applied";
        handler.ImageGuide = Obj("ImageGuide", active: false);
        // These are the same instances as in materials, so texture changes made through them
        // appear in show.
        handler.thiefboyClothesMat = new[] { materials[0], materials[1] };
        handler.thiefboyTop = tops;
        handler.thiefboyBottom = bottoms;
        var locks = new List<Image>();
        // Each outfit gets a holder under the dress dialog with a lock image. The default lock is
        // inactive and left out, so lockedImages holds orange, black and white at indexes 0 to 2,
        // one less than their texture index.
        foreach (var outfit in new[] { "default", "orange", "black", "white" })
        {
            var image = Add<Image>(outfit + "Lock", Obj(outfit, handler.dressSelectionDialog), outfit != "default");
            if (outfit != "default") locks.Add(image);
        }
        handler.lockedImages = locks.ToArray();

        var game = Add<gamePlayScript>("GameManager");
        game.GameButtons = new[] { Obj("PauseButton"), Obj("MapButton") };
        game.FailImg = Obj("FailImage", active: false);
        game.CompImg = Obj("CompleteImage", active: false);
        game.Loading = Obj("Loading", active: false);
        game.ObjectiveDialougeBox = Obj("ObjectiveDialougeBox");
        game.PauseDialougeBox = Obj("PauseDialougeBox", active: false);
        game.GameCompleteDialouge = Obj("GameCompleteDialouge", active: false);
        game.GameFailDialouge = Obj("GameFailDialouge", active: false);
        game.TimeText = Add<Text>("TimeText");
        game.miniMap = Obj("miniMap");
        game.pleaseWait = Obj("pleaseWait", active: false);

        var player = Animated("Player");
        // The tag and Collider let the player be one side of an enter or exit contact with the
        // mission points, doors and zones.
        player.tag = "Player";
        player.AddComponent<Collider>();
        player.AddComponent<checkPointScript>();
        Obj("Controls", tag: "GP");
        GameObject playerCam = Obj("PlayerCamera"), mapCam = Obj("MapCamera");
        GameObject dummy = Obj("DummyPlayer", active: false), dummyCam = Obj("DummyPlayer_Cam", active: false);
        dummyCam.AddComponent<EVP.VehicleCameraController>();
        var warning = Animated("warningImage", active: false);
        Add<Text>("warningText", warning);
        var bicycleControls = Obj("bicycleControls", active: false);
        var bicycle = Obj("bicycle", active: false, tag: "Finish", solid: true);
        GameObject bicycleManager = Obj("bicycleManager", active: false), checkPoint2 = Obj("checkPoint2", active: false);
        var recordPlayer = Obj("recordPlayer", active: false);
        Add<Image>("alarmingImage1");
        Obj("biCyclePoint").transform.position = new Vector3(0, 0, 50);
        Obj("washingPoint").transform.position = new Vector3(20, 0, 60);
        // Every mission point shares the same player, cameras, vehicle objects and paint
        // materials; only its tag and name differ, and the paint point also gets a paintMarker
        // child.
        foreach (var tag in missionTags)
        {
            var point = Obj(tag, tag: tag, solid: true);
            if (tag == "paintPoint") Obj("paintMarker", point);
            var mission = point.AddComponent<generalScript>();
            mission.Player = player;
            mission.Player_Cam = playerCam;
            mission.Map_Camera = mapCam;
            mission.DummyPlayer = dummy;
            mission.DummyPlayer_Cam = dummyCam;
            mission.warningImage = warning;
            mission.bicycleControls = bicycleControls;
            mission.bicycle = bicycle;
            mission.bicycleManager = bicycleManager;
            mission.checkPoint2 = checkPoint2;
            mission.recordPlayer = recordPlayer;
            mission.paint1 = materials[2];
            mission.paint2 = materials[3];
        }

        var route = Obj("checkPointParent");
        // routePoint1 starts active and routePoint2 and routePoint3 start inactive; all three are
        // tagged checkPoint and solid.
        for (int i = 1; i <= 3; i++) Obj("routePoint" + i, route, i == 1, "checkPoint", true);
        // routeEnd starts inactive. The mission point tagged finalPoint is created earlier and is
        // active, so FindWithTag("finalPoint") returns that point ahead of this one.
        Obj("routeEnd", route, false, "finalPoint", true);
        Add<SmoothLookAt>("Pointer");

        // The guard starts 30 units along x from the player, who stays at the origin until moved.
        // Its alarming image and the player's transform are wired below.
        var guard = Add<checkDistanceScript>("Guard", solid: true);
        guard.gameObject.AddComponent<Animator>();
        guard.gameObject.AddComponent<SWS.splineMove>();
        guard.gameObject.AddComponent<NavMeshAgent>();
        guard.alarmingImage = Add<Image>("alarmingImage");
        guard.player = player.transform;
        guard.transform.position = new Vector3(30, 0, 0);

        // Only the single door gets its animated object through a field. The double door's two
        // animated halves are children of its zone, and no field is set for them.
        Add<doorScript>("DoorZone", solid: true).doorAnim = Animated("Door");
        var doubleDoor = Obj("DoubleDoorZone", solid: true);
        Animated("DoubleDoorLeft", doubleDoor);
        Animated("DoubleDoorRight", doubleDoor);
        doubleDoor.AddComponent<doorScript1>();
        var gate = Add<doorScript2>("GateZone", solid: true);
        gate.door1 = Animated("Gate1");
        gate.door2 = Animated("Gate2");
        Add<gameCompleteScript>("CompleteZone", solid: true);
        Add<gameFailScript>("FailZone", solid: true);
        Add<checkScript>("Sensor", solid: true);
        // These markers are solid so they can take part in contacts; they carry the tags front and
        // back and no scripts.
        Obj("FrontMarker", tag: "front", solid: true);
        Obj("BackMarker", tag: "back", solid: true);
    }
}
