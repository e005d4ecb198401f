// Unity's part: the scenes and prefabs, built in code with just the objects, names, tags,
// components and links that the scripts look up or bind. Positions are in world units.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds every scene and prefab from code through Obj and its helpers, so the scripts' lookups by
/// name, tag and component find what they expect.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Scene 0 is the menu and scenes 1 to 3 all use one gameplay builder; each prefab path maps to
    /// a factory that returns the prefab's root object.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene(0, MenuScene);
        for (int scene = 1; scene <= 3; scene++) Engine.RegisterScene(scene, GameplayScene);
        Resources.Register("Menu/MainMenu", MainMenu);
        Resources.Register("Menu/SettingMenu", SettingMenu);
        Resources.Register("Menu/LevelSelection", LevelSelection);
        Resources.Register("Menu/Loading", Loading);
        // Menu puts the named buttons in a row, each with the given listener; the second argument
        // is the tag the scripts find the menu by, which can differ from its name, as with the
        // level clear menu tagged LevelCompleteMenu.
        Resources.Register("Menu/PauseMenu", () => Menu<SubMenuListener>("PauseMenu", "PauseMenu", "ResumeButton", "RestartButton", "MenuButton"));
        Resources.Register("Menu/LevelClearMenu", () => Menu<SubMenuListener>("LevelClearMenu", "LevelCompleteMenu", "RestartButton", "MenuButton", "NextButton"));
        Resources.Register("Menu/LevelFailedMenu", LevelFailedMenu);
        Resources.Register("Menu/RateUsMenu", () => Menu<SubMenuListener>("RateUsMenu", "RateUsMenu", "LikeButton", "DisLikeButton"));
        // The in-game setting menu offers only the two steering buttons and the highlighter.
        Resources.Register("Menu/SettingMenuGamePlay", () => SteeringChoice(Menu<SettingMenuListener>("SettingMenuGamePlay", "SettingMenuGamePlay", "UseArrow", "UseSteering")));
    }

    /// <summary>
    /// Parents first and then sets the local position, so x, y and z are relative to the parent;
    /// set before, SetParent would keep the world position and rewrite them. A null parent makes a
    /// root object.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent?.transform);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static GameObject Sprite(string name, GameObject parent, float x, float y, string sprite)
    {
        var go = Obj(name, parent, x, y);
        go.AddComponent<UISprite>().spriteName = sprite;
        return go;
    }

    static UILabel Label(string name, GameObject parent, float x, float y, string text = "")
    {
        var label = Obj(name, parent, x, y).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    // A button: its listener, and its sprite on a child.
    static GameObject Button<T>(string name, GameObject parent, float x, float y, string sprite = null) where T : Component, new()
    {
        var button = Obj(name, parent, x, y);
        // Without a sprite name the child's sprite is the button's name minus "Button",
        // lowercased: PlayButton gives "play", SettingBackButton "settingback", UseArrow
        // "usearrow". The listener sits on the button object itself, so a message sent to the
        // button reaches it.
        Sprite("Sprite", button, 0, 0, sprite ?? name.Replace("Button", "").ToLower());
        button.AddComponent<T>();
        return button;
    }

    static GameObject Menu<T>(string name, string tag, params string[] buttons) where T : Component, new()
    {
        var menu = Obj(name, tag: tag);
        // Buttons run left to right 0.6 apart from x = -0.6: the pause menu's three sit at -0.6, 0
        // and 0.6, all at y = -0.5.
        for (int i = 0; i < buttons.Length; i++) Button<T>(buttons[i], menu, 0.6f * i - 0.6f, -0.5f);
        return menu;
    }

    static GameObject SteeringChoice(GameObject menu)
    {
        // Both setting menus get this child, tagged so the scripts can find it by tag while its
        // menu is active.
        Sprite("SettingHighLighter", menu, 0, -1, "highlighter").tag = "SettingHighLighter";
        return menu;
    }

    static void MenuScene()
    {
        // The menu scene holds the main menu directly, while the other menus come from the
        // registered prefabs.
        Obj("StartGame").AddComponent<StartGame>();
        MainMenu();
        Sprite("LeftFlare", null, -1.1f, 0.8f, "flare").AddComponent<FlareAnimation>();
        Sprite("RightFlare", null, 1.0f, 0.8f, "flare").AddComponent<FlareAnimation>();
    }

    static GameObject MainMenu()
    {
        var menu = Obj("MainMenu", tag: "MainMenu");
        Sprite("Title", menu, 0, 1.5f, "title").AddComponent<MenuAnimation>();
        // Only the title and the three right-hand buttons get MenuAnimation; the music button also
        // carries a UIButton, whose normal sprite the console's screen prints.
        Button<MainMenuListener>("PlayButton", menu, 2.5f, 0.3f).AddComponent<MenuAnimation>();
        Button<MainMenuListener>("RateUsButton", menu, 2.5f, 0).AddComponent<MenuAnimation>();
        Button<MainMenuListener>("MoreAppsButton", menu, 2.5f, -0.3f).AddComponent<MenuAnimation>();
        Button<MainMenuListener>("SettingButton", menu, -1.3f, -0.8f);
        Button<MainMenuListener>("MusicButton", menu, -1.0f, -0.8f, "musicon").AddComponent<UIButton>();
        return menu;
    }

    static GameObject SettingMenu()
    {
        var menu = Obj("SettingMenu", tag: "SettingMenu");
        Button<SettingMenuListener>("SettingBackButton", menu, -1.2f, -0.8f);
        Button<SettingMenuListener>("SoundButton", menu, 0, 0.4f, "soundon").AddComponent<UIImageButton>();
        Button<SettingMenuListener>("UseArrow", menu, -0.4f, -0.2f);
        Button<SettingMenuListener>("UseSteering", menu, 0.4f, -0.2f);
        return SteeringChoice(menu);
    }

    static GameObject LevelSelection()
    {
        var menu = Obj("LevelSelection", tag: "LevelSelection");
        // The three level buttons hang under one Levels object at y = 2, so its animation moves
        // them together.
        var levels = Obj("Levels", menu, 0, 2);
        levels.AddComponent<LevelAnimation>();
        var buttons = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Children 0 and 1 are the locked and open faces, 5 to 7 the stars earned.
            var button = buttons[i] = Obj((i + 1).ToString(), levels, 0.6f * i - 0.6f, 0);
            button.AddComponent<LevelSelectionListener>();
            Sprite("Lock", button, 0, 0, "lock");
            Sprite("Open", button, 0, 0, "level" + (i + 1)).SetActive(false);
            for (int star = 1; star <= 3; star++) Sprite("StarSlot" + star, button, 0.1f * star - 0.2f, -0.2f, "starslot");
            for (int star = 1; star <= 3; star++) Sprite("Star" + star, button, 0.1f * star - 0.2f, -0.2f, "star").SetActive(false);
        }
        // LevelManager gets the buttons in level order, index 0 for level 1.
        Obj("LevelManager", menu).AddComponent<LevelManager>().lockArray = buttons;
        Sprite("Panel", menu, 0, -1.5f, "panel").AddComponent<LevelAnimation>();
        Button<LevelSelectionListener>("BackButton", menu, -2.5f, -0.8f).AddComponent<LevelAnimation>();
        Button<LevelSelectionListener>("NextButton", menu, 1.2f, -0.8f);
        return menu;
    }

    static GameObject Loading()
    {
        var root = Obj("Loading");
        // The Loading script's fields are bound to the icon, bar and label built here, and the bar
        // starts empty.
        var loading = root.AddComponent<Loading>();
        loading.loadingIconCircle = Sprite("LoadingIcon", root, 0, 0.3f, "loadingicon").transform;
        loading.loadingBar = Sprite("LoadingBar", root, 0, -0.3f, "loadingbar").GetComponent<UISprite>();
        loading.loadingBar.fillAmount = 0;
        loading.loadingProgress = Label("LoadingProgress", root, 0, -0.5f);
        return root;
    }

    static GameObject LevelFailedMenu()
    {
        // Tagged GameOverMenu rather than by its name. The three reason labels are all active at
        // one spot; which one shows is left to the scripts, which find them by tag.
        var menu = Menu<SubMenuListener>("LevelFailedMenu", "GameOverMenu", "RestartButton", "MenuButton");
        menu.AddComponent<RatingManager>();
        Label("WrongWay", menu, 0, 0.3f, "Wrong way!").tag = "WrongWay";
        Label("TimeOut", menu, 0, 0.3f, "Time is up!").tag = "TimeOut";
        Label("StationMissed", menu, 0, 0.3f, "You missed the station!").tag = "StationMissed";
        return menu;
    }

    // The gameplay scenes 1 to 3 share one track: the main line runs north from the start past
    // a right turn onto a branch that ends in a dead end, a station, and a left turn onto the
    // line of the last station; past the left turn the enemy stands on the main line.
    static void GameplayScene()
    {
        // COM has no components; it is there to be found by its tag.
        Obj("GameManager", tag: "GameManager").AddComponent<GameManager>();
        Obj("COM", tag: "COM");
        Sounds();

        var track = Obj("Track");
        // The main line has 41 waypoints, z = 0 to 400 every 10 at x = 0. The right branch leaves
        // it at z = 60, bends out to x = 40 by z = 100 and runs straight to z = 200; the left
        // branch leaves at z = 250, reaches x = -40 by z = 290 and runs on to z = 410.
        var paths = new[]
        {
            Path(track, "MainLine", new Color(0, 1, 0), Enumerable.Range(0, 41).Select(i => (0f, 10f * i))),
            Path(track, "RightBranch", new Color(1, 0, 0), new[] { (0f, 60f), (5f, 70f), (15f, 80f), (30f, 90f) }.Concat(Enumerable.Range(0, 11).Select(i => (40f, 100f + 10 * i)))),
            Path(track, "LeftBranch", new Color(1, 1, 0), new[] { (0f, 250f), (-5f, 260f), (-15f, 270f), (-30f, 280f) }.Concat(Enumerable.Range(0, 13).Select(i => (-40f, 290f + 10 * i)))),
        };
        // The trigger positions follow the paths: the turns sit where the branches leave the main
        // line, the dead end near the right branch's last waypoint at z = 200, and the last
        // station on the left branch at z = 380.
        Trigger(track, "RightTurn", 0, 60, 2);
        var station = Trigger(track, "Station", 0, 150, 30);
        Trigger(track, "DeadEnd", 40, 190, 2);
        Trigger(track, "LeftTurn", 0, 250, 2);
        Trigger(track, "LastStation", -40, 380, 30);

        // Train returns the engine, not the train root; the view points are looked up among the
        // engine's children, chase view first, so the camera starts on the chase view.
        var engine = Train(paths);
        var camera = Obj("MainCamera", tag: "MainCamera");
        camera.AddComponent<Camera>();
        var cameraManager = camera.AddComponent<CameraManager>();
        cameraManager.viewPoints = new[] { engine.transform.FindChild("ChaseView"), engine.transform.FindChild("CabView"), engine.transform.FindChild("SideView") };
        // The station view is a child of the station, 15 units to the side and 5 up, at (15, 5,
        // 150) in the world; it is placed before LookAt, which turns it from its own position
        // toward the station.
        cameraManager.stationViewPoint = Obj("StationView", station, 15, 5, 0).transform;
        cameraManager.stationViewPoint.LookAt(station.transform);

        Hud(camera.GetComponent<Camera>());
        Enemy();
    }

    static void Sounds()
    {
        var sounds = Obj("SoundManager", tag: "SoundManager");
        var manager = sounds.AddComponent<SoundManager>();
        AudioSource Source(string name, bool playOnAwake = false)
        {
            var source = Obj(name, sounds).AddComponent<AudioSource>();
            source.playOnAwake = playOnAwake;
            return source;
        }
        // Only the engine sound and the background music are set to play on awake.
        manager.trainEngine = Source("TrainEngine", true);
        manager.bgMusic = Source("BackgroundMusic", true);
        manager.brakeAudio = Source("BrakeSound");
        manager.hornAudio = Source("HornSound");
        manager.bellAudio = Source("BellSound");
        manager.blastAudio = Source("BlastSound");
        manager.WinningAudio = Source("WinningSound");
        manager.humanHitAudio = Source("HitSound");
        manager.sirenAudio = Source("SirenSound");
    }

    // Waypoint_0 shows the path's line in the editor's pass, in the path's colour.
    static Transform Path(GameObject track, string name, Color color, IEnumerable<(float x, float z)> points)
    {
        var path = Obj(name, track);
        int n = 0;
        foreach (var (x, z) in points)
        {
            var waypoint = Obj("Waypoint_" + n, path, x, 0, z);
            // n++ == 0 is true only for the first waypoint, and it leaves n already one higher, so
            // on the next line n == 1 picks that same first waypoint for the path colour; all
            // others get white.
            waypoint.AddComponent<DrawLineToNext>().show = n++ == 0;
            waypoint.AddComponent<Renderer>().sharedMaterial = new Material { color = n == 1 ? color : Color.white };
        }
        return path.transform;
    }

    static GameObject Trigger(GameObject track, string name, float x, float z, float length)
    {
        // The box is 10 by 10 across the track and length long along z, centred on the position:
        // the station's 30 covers z = 135 to 165.
        var trigger = Obj(name, track, x, 0, z);
        var box = trigger.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(10, 10, length);
        return trigger;
    }

    // The engine leads three coaches; each coach looks at a child of the car ahead.
    static GameObject Train(Transform[] paths)
    {
        // The root carries the controller, MyCarControl and a kinematic Rigidbody, while the
        // engine below it is tagged Cop.
        var train = Obj("Train", tag: "Player");
        var controller = train.AddComponent<TrainController>();
        train.AddComponent<MyCarControl>();
        train.AddComponent<Rigidbody>().isKinematic = true;
        var parts = new Transform[4];
        var engine = Obj("Engine", train, tag: "Cop");
        engine.AddComponent<BoxCollider>().size = new Vector3(2, 2, 4);
        Obj("ChaseView", engine, 0, 5, -15);
        Obj("CabView", engine, 0, 2.5f, 1);
        Obj("RearHook", engine, 0, 0, -3);
        // SideView sits 12 units to the engine's right, turned 270° about y so it faces along -x,
        // back at the engine.
        Obj("SideView", engine, 12, 4, 0).transform.localEulerAngles = new Vector3(0, 270, 0);
        // Both fire objects share one name and start inactive.
        controller.Fire = new[] { Obj("Fire", engine, -0.5f, 2, 1), Obj("Fire", engine, 0.5f, 2, 1) };
        foreach (var fire in controller.Fire) fire.SetActive(false);
        var siren = Obj("Siren", engine, 0, 3, 0).AddComponent<Siren>();
        siren.redLights = new[] { Obj("RedLight", siren.gameObject, -0.3f, 0, 0) };
        siren.blueLights = new[] { Obj("BlueLight", siren.gameObject, 0.3f, 0, 0) };
        parts[0] = engine.transform;
        for (int i = 1; i < 4; i++)
        {
            // Coaches stand 6 units apart behind the engine, at z = -6, -12 and -18, each with its
            // own RearHook 3 units behind it; the first coach gets a FixedJoint and the others
            // ConfigurableJoints.
            var coach = Obj("Coach" + i, train, 0, 0, -6 * i);
            Obj("RearHook", coach, 0, 0, -3);
            coach.AddComponent<Rigidbody>().isKinematic = true;
            if (i == 1) coach.AddComponent<FixedJoint>();
            else coach.AddComponent<ConfigurableJoint>();
            parts[i] = coach.transform;
        }
        // TrainParts run engine first, then the coaches front to back; the waypoint roots go in as
        // main line, right branch, left branch.
        controller.TrainParts = parts;
        controller.waypoints = paths;
        return engine;
    }

    static void Hud(Camera camera)
    {
        var hud = Obj("HudMenu", tag: "HudMenu");
        // The brake button holds InputControls and receives both sliders' change messages and its
        // own press message, so all driving input ends on that one script.
        var brake = Button<InputControls>("Brake", hud, 1.2f, -0.6f);
        var input = brake.GetComponent<InputControls>();
        var press = brake.AddComponent<UIButtonMessage>();
        press.target = brake;
        press.functionName = "BrakePress";
        press.trigger = UIButtonMessage.Trigger.OnPress;
        input.accelSlider = Obj("AccelSlider", hud, 1.5f, 0).AddComponent<UISlider>();
        input.accelSlider.eventReceiver = brake;
        input.accelSlider.functionName = "OnAccelChange";
        input.steeringSlider = Obj("SteeringSlider", hud, -1.2f, -0.7f).AddComponent<UISlider>();
        // Steering starts centred at 0.5, on the 0 (left) to 1 (right) scale.
        input.steeringSlider.sliderValue = 0.5f;
        input.steeringSlider.eventReceiver = brake;
        input.steeringSlider.functionName = "OnSteeringChange";
        Sprite("SteeringThumb", input.steeringSlider.gameObject, 0, 0, "thumb").AddComponent<HudMenuListener>();

        // These five share one position; their sprites are the names minus "Button", lowercased,
        // such as "pause" and "activatedoor".
        foreach (var name in new[] { "CameraButton", "PauseButton", "ActivateDoorButton", "HornButton", "BellButton" })
            Button<HudMenuListener>(name, hud, -1.4f, 0.8f);
        var sirenButton = Button<HudMenuListener>("SirenButton", hud, -1.4f, 0.4f, "sirenoff");
        sirenButton.AddComponent<UIImageButton>();
        // A click on the siren button sends UpdateSirenSound to the button object itself.
        var click = sirenButton.AddComponent<UIButtonMessage>();
        click.target = sirenButton;
        click.functionName = "UpdateSirenSound";

        var speedometer = Label("Speedometer", hud, 1.2f, 0.8f);
        // The speedometer and the timer each write to the label on their own object.
        speedometer.gameObject.AddComponent<Speedometer>().speed = speedometer;
        var timer = Label("Timer", hud, 0, 0.9f);
        timer.gameObject.AddComponent<Timer>().timerLabel = timer;

        // The map's transform list starts empty, and the map is given the gameplay camera.
        var map = hud.AddComponent<Map>();
        map.map = Sprite("Map", hud, 1.2f, 0.5f, "map").transform;
        map.pointer = Sprite("Pointer", map.map.gameObject, 0, 0, "pointer").transform;
        map.mapTransformList = new List<Transform>();
        map.camera = camera;
    }

    static void Enemy()
    {
        // One root object carries the health manager, the driving script, a Rigidbody and a 3 by 3
        // by 5 collider, tagged Thief.
        var thief = Obj("Thief", null, 0, 0, 330, "Thief");
        var health = thief.AddComponent<EnemyHealthManager>();
        thief.AddComponent<AIScript>();
        thief.AddComponent<Rigidbody>();
        thief.AddComponent<BoxCollider>().size = new Vector3(3, 3, 5);
        health.wheelsTransform = Obj("Wheels", thief).transform;
        // Four wheels at the corners, 1 unit to each side and 1.5 forward or back.
        foreach (var (x, z) in new[] { (-1f, 1.5f), (-1f, -1.5f), (1f, 1.5f), (1f, -1.5f) })
            Obj("Wheel", health.wheelsTransform.gameObject, x, 0, z);
        health.wheelColliderTransform = Obj("WheelColliders", thief);
        // The health bar starts at 1, the top of a default Slider's 0 to 1 range.
        health.destructionFactor = 1;
        Obj("HealthBar", thief, 0, 3, 0).AddComponent<Slider>().value = 1;
    }
}
