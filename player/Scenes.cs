// The scenes of the build list, as the Unity editor holds them: each scene's objects, inspector values and button wiring.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

/// <summary>
/// Builds each scene from code: build adds the objects every scene shares, then one of four
/// layouts, and the helpers at the end create named objects, hidden panels, wired buttons and
/// labels. The names given here are the ones the console's click, pick and touch commands look up.
/// </summary>
static class Scenes
{
    /// <summary>
    /// Index 0, Loading, is the player's default start scene; the twelve LevelN names match the
    /// twelve level buttons that menu builds.
    /// </summary>
    public static readonly string[] build_list = { "Loading", "Menu", "Store", "Level1", "Level2", "Level3", "Level4",
        "Level5", "Level6", "Level7", "Level8", "Level9", "Level10", "Level11", "Level12" };

    /// <summary>
    /// Order counts: the store places the cars 6 units apart along x in this order, and level
    /// builds all_vehicles in it and picks the camera target by Store_Manager.current_vehicle_no,
    /// which must therefore be 0 to 4.
    /// </summary>
    static readonly string[] car_names = { "RedCar", "YellowCar", "GreenCar", "BlueCar", "GoldenCar" };

    /// <summary>
    /// Loading, Menu and Store have their own layouts; every other name, each LevelN included, gets
    /// the one level layout.
    /// </summary>
    public static void build(string name)
    {
        // Every scene holds these two first; a later copy of either removes itself.
        var ads = obj("AdsManager");
        ads.AddComponent<AdsManager>();
        var view = ads.AddComponent<AdViewScene>();
        // AdPosition is a child button of AdsManager wired to its AdViewScene, so click AdPosition
        // works in any scene.
        button("AdPosition", ads, view.ChangePosition);
        obj("data_utility").AddComponent<data_utility>();
        if (name == "Loading")
            loading();
        else if (name == "Menu")
            menu();
        else if (name == "Store")
            store();
        else
            level();
    }

    /// <summary>
    /// Only a loader with a progress slider; level_name is set to Menu, the next entry in
    /// build_list.
    /// </summary>
    static void loading()
    {
        var loader = obj("Loader").AddComponent<Load_level>();
        loader.loading_slider = obj("LoadingBar").AddComponent<Slider>();
        loader.level_name = "Menu";
    }

    static void menu()
    {
        // The camera is made first because sound takes it to collect the camera's music source.
        sound(camera("menu music"));
        var mm = obj("Menu_Manager").AddComponent<Menu_Manager>();
        var ls = obj("Level_Screen").AddComponent<Level_Screen>();
        obj("AudioSetting").AddComponent<AudioSetting>();
        mm.car = obj("MenuCar");
        mm.car.AddComponent<RCCCarControllerV2>();
        mm.car.AddComponent<AudioSource>().clip = clip("engine");

        // Only the main menu starts active; the other panels are hidden, and those given a clip
        // name get an Animation with that half-second clip.
        mm.menu = panel("MenuPanel", "menu", true);
        button("Play", mm.menu, mm.play);
        button("More", mm.menu, mm.more);
        button("RateUs", mm.menu, mm.rateUs);
        button("Policy", mm.menu, mm.policy);
        button("Share", mm.menu, mm.share);
        button("Settings", mm.menu, mm.setting);

        mm.quitDialogue = panel("QuitDialog", "quit_panel", false);
        button("Yes", mm.quitDialogue, mm.yesButton);
        button("No", mm.quitDialogue, mm.noButton);

        mm.levelsDialogue = panel("LevelsPanel", "levels", false);
        ls._levels = new GameObject[12];
        ls.locked_level = new GameObject[12];
        for (int i = 0; i < 12; i++)
        {
            // level is declared inside the loop so each lambda keeps its own name; a lambda using
            // i would see the loop variable after the loop ended, 12, and every button would load
            // Level13.
            string level = "Level" + (i + 1);
            ls._levels[i] = button(level, mm.levelsDialogue, () => ls.Load_level(level));
            // Each lock is a child of its level button: Lock3 under Level3.
            ls.locked_level[i] = obj("Lock" + (i + 1), ls._levels[i]);
        }
        // The label starts hidden; Level_Screen gets its GameObject, not the Text.
        ls.more_levels_text = text("MoreLevelsText", mm.levelsDialogue, "More levels coming soon").gameObject;
        ls.more_levels_text.SetActive(false);
        button("BackLevels", mm.levelsDialogue, mm.backToMenu);

        mm.settingDialogue = panel("SettingsPanel", "settingPanel", false);
        // Each line builds a button with a mark under it; the Menu_Manager field holds the mark,
        // not the button, and the lambda passes the on or off choice.
        mm.soundOn = obj("SoundOnMark", button("SoundOn", mm.settingDialogue, () => mm.sound(true)));
        mm.soundOff = obj("SoundOffMark", button("SoundOff", mm.settingDialogue, () => mm.sound(false)));
        mm.musicOn = obj("MusicOnMark", button("MusicOn", mm.settingDialogue, () => mm.music(true)));
        mm.musicOff = obj("MusicOffMark", button("MusicOff", mm.settingDialogue, () => mm.music(false)));
        var quality = obj("Quality", mm.settingDialogue);
        // The dropdown's value and its handler sit on one object, so pick Quality N reaches both.
        mm.quality_dropdown = quality.AddComponent<Dropdown>();
        quality.AddComponent<DropdownEvent>().onValueChanged = mm.quality_Setting;
        // Static calls on AudioSetting, unlike the handlers above, which are bound to mm.
        button("SFX", mm.settingDialogue, () => AudioSetting.ToggleSaveSoundEffectsSettings());
        button("BackgroundSound", mm.settingDialogue, () => AudioSetting.ToggleSaveBackgroundSoundSettings());
        button("BackSettings", mm.settingDialogue, mm.backToMenu);

        // Panels given no clip name get no Animation component.
        mm.UnlockAllCars = panel("UnlockAllCars", null, false);
        button("CloseUnlockCars", mm.UnlockAllCars, mm.ClosePanel_UnlockAllCars_ShareWithFrnds);
        mm.UnlockAllLevels = panel("UnlockAllLevels", null, false);
        button("CloseUnlockLevels", mm.UnlockAllLevels, mm.ClosePanel_UnlockLevels);
        mm.ShareWithFrnd = panel("ShareWithFriendsPanel", null, false);
        mm.shareURL = text("TotalShare", mm.ShareWithFrnd);
        mm.ShareScore = text("ShareScore", mm.ShareWithFrnd);
        button("ShareWithFriends", mm.ShareWithFrnd, mm.shareWithFrnds);
        button("CloseShare", mm.ShareWithFrnd, mm.ClosePanel_UnlockAllCars_ShareWithFrnds);
        // One LoadingPanel object serves both managers through the chained assignment.
        mm.loading_panel = ls.loadingPanel = panel("LoadingPanel", null, false);
    }

    static void store()
    {
        // The store camera sits 10 units back and follows with SmoothCamera2D, starting on the
        // first car.
        var cam = camera("store music");
        cam.transform.position = new Vector3(0, 0, -10);
        var follow = cam.gameObject.AddComponent<SmoothCamera2D>();
        sound(cam);
        var sm = obj("Store_Manager").AddComponent<Store_Manager>();
        sm.all_vehicles = new GameObject[car_names.Length];
        for (int i = 0; i < car_names.Length; i++)
        {
            sm.all_vehicles[i] = obj(car_names[i]);
            // Cars sit 6 units apart: RedCar at x 0, YellowCar 6, GreenCar 12, BlueCar 18,
            // GoldenCar 24.
            sm.all_vehicles[i].transform.position = new Vector3(6 * i, 0, 0);
        }
        follow.target = sm.all_vehicles[0].transform;
        follow.x = follow.y = 0.5f;
        follow.z = 10;
        sm.sc2D = follow;
        // Prices are set for four cars; RedCar, the first, gets none here.
        sm.yellowCar_price = 5000;
        sm.greenCar_price = 10000;
        sm.blueCar_price = 20000;
        sm.goldenCar_price = 40000;

        // Cash and the buttons below are top-level objects; only Price sits under PricePanel.
        sm.total_cash = text("Cash", null);
        sm.vehicle_price = text("Price", obj("PricePanel"));
        sm.next = button("Next", null, sm.next_button);
        sm.previous = button("Previous", null, sm.previous_button);
        // Previous starts hidden, matching the camera starting on the first car.
        sm.previous.SetActive(false);
        sm.buy = button("Buy", null, sm.purchase_car);
        sm.start = button("Start", null, sm.Start_level);
        button("Back", null, sm.back);
        button("AddCash", null, sm.add_cash);
        sm.speed_slider = obj("Speed").AddComponent<Slider>();
        sm.brake_slider = obj("Brake").AddComponent<Slider>();
        sm.engine_torque = obj("Torque").AddComponent<Slider>();

        // Both dialogs start hidden, each with a loading label and a close button.
        sm.rewarded_dialogue = panel("RewardDialog", null, false);
        sm.loading_text_1 = text("LoadingText1", sm.rewarded_dialogue);
        button("WatchVideo", sm.rewarded_dialogue, sm.watch_rewardedVideo_forcash);
        button("CloseReward", sm.rewarded_dialogue, sm.close_rewarded_dialogue);
        sm.notEnough_cashPanel = panel("NotEnoughCash", null, false);
        sm.loading_text_2 = text("LoadingText2", sm.notEnough_cashPanel);
        button("CloseNoCash", sm.notEnough_cashPanel, sm.close_notEnough_cashPanel);
        sm.loading_panel = panel("LoadingPanel", null, false);
    }

    static void level()
    {
        // The same layout serves Level1 to Level12: a camera with SmoothFollow, sound, HUD and
        // dialogs, five cars of which none starts active, and a straight course laid out along z.
        var cam = camera("level music");
        var follow = cam.gameObject.AddComponent<SmoothFollow>();
        // ps is kept because the boost buttons below call its boost sounds.
        var ps = sound(cam);
        // This plays the PlaySound object's own source, the boost clip that sound sets to volume
        // 0, not the camera's level music.
        ps.GetComponent<AudioSource>().Play();
        // Timer's Start looks up timer_text before Game_Manager's Start hides the HUD.
        obj("Timer").AddComponent<Timer>();
        var gm = obj("Game_Manager").AddComponent<Game_Manager>();
        gm.menuLevelName = "Menu";

        var hud = gm.gamePlayDialogue = panel("HUD", null, true);
        button("Pause", hud, gm.onPauseClick);
        // Game_Manager holds the Image added to the SwitchControl button; its sprite starts on the
        // first of the three, touch.
        gm.control_switch_Button = button("SwitchControl", hud, gm.switch_control).AddComponent<Image>();
        gm.control_switch_sprites = new[] { new Sprite { name = "touch" }, new Sprite { name = "tilt" }, new Sprite { name = "wheel" } };
        gm.control_switch_Button.sprite = gm.control_switch_sprites[0];
        gm.button_bg_image = obj("SteerButtons", hud);
        button("SwitchCamera", hud, gm.switch_Camera);
        button("Respawn", hud, gm.respawn_vehicle);
        // The lambdas read gm.current_car when clicked, not when built; Boost also carries an
        // animate_btn.
        button("Boost", hud, () => { gm.current_car.GetComponent<boost_effect>().boost_enable(true); ps.play_boost_sound(); })
            .AddComponent<animate_btn>();
        button("BoostOff", hud, () => { gm.current_car.GetComponent<boost_effect>().boost_enable(false); ps.off_boost_sound(); });
        text("timer_text", hud);

        // Pause, complete and failed dialogs all start hidden and reuse the names Menu and
        // Restart; the console looks buttons up by name alone.
        gm.pauseDialogue = panel("PauseDialog", null, false);
        button("Resume", gm.pauseDialogue, gm.onResumeClick);
        button("Menu", gm.pauseDialogue, gm.onMenuClick);
        button("Restart", gm.pauseDialogue, gm.onRestartClick);
        gm.completeDialogue = panel("CompleteDialog", null, false);
        button("Next", gm.completeDialogue, gm.onNextClick);
        button("Menu", gm.completeDialogue, gm.onMenuClick);
        button("Restart", gm.completeDialogue, gm.onRestartClick);
        gm.failedDialogue = panel("FailedDialog", null, false);
        button("Menu", gm.failedDialogue, gm.onMenuClick);
        button("Restart", gm.failedDialogue, gm.onRestartClick);

        gm.respawnDialogue = panel("RespawnDialog", null, false);
        gm.respawn_Button = button("FreeRespawn", gm.respawnDialogue, gm.Revive_chance);
        gm.watchVideo_Button = button("WatchVideo", gm.respawnDialogue, gm.watch_videoTo_Revice);
        var fade = obj("Fade", gm.respawnDialogue);
        fade.AddComponent<Image>();
        fade.AddComponent<fade_out>();
        gm.loading_text = text("LoadingText", gm.respawnDialogue);

        gm.RateUs = panel("RateUs", null, false);
        gm.RateUs_star = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // rate is a fresh variable each pass, as level is in menu, so Star3 rates 3.
            int rate = i + 1;
            var star = button("Star" + rate, gm.RateUs, () => gm.RateUsRating(rate));
            // Each star's filled mark is its child and starts hidden.
            gm.RateUs_star[i] = obj("Filled" + rate, star);
            gm.RateUs_star[i].SetActive(false);
        }
        gm.RateUs_star_text = text("ThanksText", gm.RateUs, "Thank you!").gameObject;
        gm.RateUs_star_text.SetActive(false);
        button("CloseRate", gm.RateUs, gm.ClearDialogbox);
        gm.loading_panel = panel("LoadingPanel", null, false);

        // HitEffect goes through Engine.asset, as the ball prefabs do, and each car's
        // CarRayControl gets it as hitParticlePrefab.
        var hit = obj("HitEffect");
        Engine.asset(hit);
        gm.all_vehicles = new GameObject[car_names.Length];
        for (int i = 0; i < car_names.Length; i++)
        {
            var car = gm.all_vehicles[i] = obj(car_names[i]);
            // Every car starts inactive at (0, 1, 0), the StartCheckPoint's position.
            car.SetActive(false);
            car.tag = "Player";
            car.transform.position = new Vector3(0, 1, 0);
            car.AddComponent<RCCCarControllerV2>();
            car.AddComponent<RCCCarCameraConfig>();
            var ray = car.AddComponent<CarRayControl>();
            ray.car = car;
            ray.Playeranimator = car.AddComponent<Animator>();
            ray.hitParticlePrefab = hit;
            // Gravity is off, so Rigidbody.fall in Components keeps the car's velocity at zero.
            car.AddComponent<Rigidbody>().useGravity = false;
            car.AddComponent<boost_effect>().boost_particles = obj("BoostParticles", car);
            car.GetComponent<boost_effect>().boost_particles.SetActive(false);
            // The car's own collider is solid; the CarCollider child below is a trigger tagged
            // PlayerCollider, so touching that child with any collider gives OnTriggerEnter. All
            // five cars use the name CarCollider.
            car.AddComponent<Collider>();
            car.AddComponent<AudioSource>().clip = clip("engine");
            var body = obj("CarCollider", car);
            body.tag = "PlayerCollider";
            body.AddComponent<Collider>().isTrigger = true;
        }
        set(follow, "target", gm.all_vehicles[Store_Manager.current_vehicle_no].transform);
        set(follow, "rotationDamping", 3f);
        set(follow, "heightDamping", 2f);

        // The course runs along z: start at 0, Activator at 100, Checkpoint at 200, platforms at
        // 300 and 320, ball spawner at 400 and 20 up, Finish at 600.
        obj("StartCheckPoint").transform.position = new Vector3(0, 1, 0);
        var point = obj("Checkpoint");
        point.transform.position = new Vector3(0, 1, 200);
        point.AddComponent<Collider>().isTrigger = true;
        // The checkpoint's near_Checkpoint is its own transform.
        point.AddComponent<checkpoint>().near_Checkpoint = point.transform;
        // Finish gets a solid collider, so touching it with a car's own object sends collision
        // messages, not trigger ones.
        obj("Finish").AddComponent<Collider>().transform.position = new Vector3(0, 1, 600);

        var activator = obj("Activator");
        activator.transform.position = new Vector3(0, 1, 100);
        activator.AddComponent<Collider>().isTrigger = true;
        var scenery = activator.AddComponent<environment_activator>();
        // PassedScenery is set as disable_objects, and UpcomingScenery starts hidden.
        scenery.disable_objects = obj("PassedScenery");
        var upcoming = scenery.upcoming_objects = obj("UpcomingScenery");
        upcoming.SetActive(false);

        var platforms = obj("FallingPlatforms").AddComponent<reset_rigid_positions>();
        platforms.fall_objs = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            var platform = platforms.fall_objs[i] = obj("Platform" + (i + 1), platforms.gameObject);
            // Platform1 sits at local z 300 and Platform2 at 320, and each rigid_fall gets the
            // same z.
            platform.transform.localPosition = new Vector3(0, 0, 300 + 20 * i);
            var body = platform.AddComponent<Rigidbody>();
            // No gravity plus FreezeAll holds the platforms still: Rigidbody.fall zeroes velocity
            // when either holds.
            body.useGravity = false;
            body.constraints = RigidbodyConstraints.FreezeAll;
            platform.AddComponent<Collider>();
            platform.AddComponent<rigid_fall>().z = 300 + 20 * i;
        }

        var mill = obj("Windmill").AddComponent<rotate_>();
        mill.obj_status = rotate_.status.rotate;
        mill.y = 90;
        var balls = obj("BallSpawner").AddComponent<createballs>();
        balls.transform.position = new Vector3(0, 20, 400);
        balls.ballBlue = ball("BlueBall");
        balls.ballRed = ball("RedBall");
        balls.ballWhite = ball("WhiteBall");
        balls.ballYellow = ball("YellowBall");
        // StaticScenery gets MeshCombiner; StaticBatchingUtility.Combine in Components does
        // nothing.
        obj("StaticScenery").AddComponent<MeshCombiner>();
    }

    /// <summary>
    /// Builds a ball prefab: a Rigidbody with gravity left on, a destroyball, registration through
    /// Engine.asset, and its transform returned for createballs' fields.
    /// </summary>
    static Transform ball(string name)
    {
        var prefab = obj(name);
        prefab.AddComponent<Rigidbody>();
        prefab.AddComponent<destroyball>();
        Engine.asset(prefab);
        return prefab.transform;
    }

    // The main camera carries the scene's music.
    static Camera camera(string music)
    {
        var go = obj("MainCamera");
        // Tagged MainCamera and given the AudioListener; the music clip is only assigned here, not
        // played, and sound lists this source first in awakeAudioSources.
        go.tag = "MainCamera";
        go.AddComponent<AudioListener>();
        go.AddComponent<AudioSource>().clip = clip(music);
        return go.AddComponent<Camera>();
    }

    static PlaySound sound(Camera cam)
    {
        var ps = obj("PlaySound").AddComponent<PlaySound>();
        var boost = ps.gameObject.AddComponent<AudioSource>();
        boost.clip = clip("boost");
        boost.volume = 0;
        ps.audio_listner_camera = cam;
        ps.buttonClickSound = clip("click");
        // Each array has an empty slot, as the inspector's lists may.
        ps.awakeAudioSources = new[] { cam.GetComponent<AudioSource>(), null };
        var ambience = obj("Ambience").AddComponent<AudioSource>();
        ambience.clip = clip("ambience");
        ps.awakeSoundSources = new[] { ambience, null };
        return ps;
    }

    static GameObject obj(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        if (parent != null)
            go.transform.parent = parent.transform;
        return go;
    }

    static GameObject panel(string name, string clip, bool active)
    {
        var go = obj(name);
        // A null clip name skips the Animation; otherwise the clip is 0.5 s long.
        if (clip != null)
            go.AddComponent<Animation>().AddClip(clip, 0.5f);
        go.SetActive(active);
        return go;
    }

    static GameObject button(string name, GameObject parent, Action click)
    {
        var go = obj(name, parent);
        // Returns the GameObject, not the Button, so callers can keep it or chain AddComponent.
        go.AddComponent<Button>().onClick = click;
        return go;
    }

    static Text text(string name, GameObject parent, string value = "")
    {
        // value defaults to empty, so a label starts blank unless text is given.
        var label = obj(name, parent).AddComponent<Text>();
        label.text = value;
        return label;
    }

    /// <summary>
    /// A named clip with no audio data; the name is what AudioSource prints when playing.
    /// </summary>
    static AudioClip clip(string name) { return new AudioClip { name = name }; }

    // An inspector value of a private [SerializeField] field.
    static void set(object target, string field, object value)
    {
        // Only instance fields that are not public are searched; a misspelt name makes GetField
        // return null and the call throw NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
