// The scenes the scripts load, built in code as the Editor and Inspector would set them up: the
// objects carry the names, tags and fields that the scripts find and read. Art is a placeholder:
// a clip has a name, a length and, for the cut scene, its events. Creation order is Awake order.
using DarkRift.Client.Unity;
using EVP;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>BoomLift also holds a UnityClient for the lift's network session.</summary>
    public static bool Network;

    /// <summary>
    /// Each entry maps a scene name to the method that builds it. The same names are used by
    /// Program's default "0_Menu", by its scene command and by the scripts that load scenes, so a
    /// key must match them exactly.
    /// </summary>
    public static void Register()
    {
        Host.Scenes["0_Menu"] = Menu;
        Host.Scenes["Scenario_01"] = Scenario01;
        Host.Scenes["BoomLift"] = BoomLift;
        Host.Scenes["Extras"] = Extras;
    }

    /// <summary>
    /// The parent test uses UnityEngine.Object's bool conversion, so a null parent leaves the
    /// object at the root. x, y and z are local, so Make("platform", lift, 0, 2.2f, 0) puts the
    /// platform 2.2 above the lift's origin, not at world height 2.2.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var obj = new GameObject(name);
        // Parenting comes before the position is set, so the final localPosition is exactly (x, y,
        // z) in the parent's space, whatever SetParent did to keep the world position.
        obj.transform.SetParent(parent ? parent.transform : null);
        obj.transform.localPosition = new Vector3(x, y, z);
        return obj;
    }

    /// <summary>
    /// Panels, messages and buttons start inactive, and their scripts turn them on with SetActive.
    /// </summary>
    static GameObject Hidden(string name)
    {
        GameObject obj = Make(name);
        obj.SetActive(false);
        return obj;
    }

    /// <summary>
    /// The Collider lets the name be used as OBJECT or OTHER in Program's enter, stay, exit, hit
    /// and part commands. The tag is what the scripts compare; it stays "Untagged" unless one is
    /// given.
    /// </summary>
    static GameObject Solid(string name, string tag = "Untagged", GameObject parent = null)
    {
        GameObject obj = Make(name, parent);
        obj.tag = tag;
        obj.AddComponent<Collider>();
        return obj;
    }

    /// <summary>
    /// Every clip is 2 seconds long, so any script that times itself by a clip's length sees 2
    /// seconds of 1/60 steps, about 120 frames.
    /// </summary>
    static AudioClip Clip(string name) { return new AudioClip { name = name, length = 2 }; }

    /// <summary>
    /// A new AudioSource is added on each call, so one object can carry several. LiftSounds carries
    /// seven, and the scripts get each one through the returned reference rather than by
    /// GetComponent.
    /// </summary>
    static AudioSource Sound(GameObject obj, string clip)
    {
        var source = obj.AddComponent<AudioSource>();
        source.clip = Clip(clip);
        return source;
    }

    /// <summary>
    /// The first clip becomes the default, and every clip is also registered under its own name. At
    /// least one clip must be passed, because clips[0] is read unconditionally.
    /// </summary>
    static Animation Animated(GameObject obj, params AnimationClip[] clips)
    {
        var animation = obj.AddComponent<Animation>();
        animation.clip = clips[0];
        foreach (AnimationClip clip in clips)
            animation.AddClip(clip, clip.name);
        return animation;
    }

    /// <summary>
    /// Events come as (function, time) pairs in seconds. ("Path_2", 8) on a 40-second clip fires
    /// Path_2 eight seconds in. With no pairs the events array is empty, not null.
    /// </summary>
    static AnimationClip Placeholder(string name, float length, params (string function, float time)[] events)
    {
        var clip = new AnimationClip { name = name, length = length, events = new AnimationEvent[events.Length] };
        for (int i = 0; i < events.Length; i++)
            clip.events[i] = new AnimationEvent { functionName = events[i].function, time = events[i].time };
        return clip;
    }

    /// <summary>
    /// Camera and listener both start disabled, and the owning script turns on the view it wants.
    /// BoomLift enables only fps_camera explicitly.
    /// </summary>
    static (Camera, AudioListener) View(string name, GameObject parent = null)
    {
        GameObject obj = Make(name, parent);
        var camera = obj.AddComponent<Camera>();
        var listener = obj.AddComponent<AudioListener>();
        camera.enabled = listener.enabled = false;
        return (camera, listener);
    }

    static void Menu()
    {
        // These Rects are MainMenu's own fields, as they would be set in the Inspector. The button
        // Rects lie inside the 600 by 500 menuArea, at 70-unit steps from 100.
        var menu = Make("MainMenu").AddComponent<MainMenu>();
        menu.menuSkin = new GUISkin();
        menu.menuArea = new Rect(0.5f, 0.5f, 600, 500);
        menu.titleArea = new Rect(0, 0, 600, 60);
        menu.instructionButton = new Rect(200, 100, 200, 50);
        menu.scenario_1Button = new Rect(200, 170, 200, 50);
        menu.scenario_2Button = new Rect(200, 240, 200, 50);
        menu.quitButton = new Rect(200, 420, 200, 50);
        menu.instructions = new Rect(50, 80, 500, 320);

        GameObject music = Make("Music");
        // The menu music loops, and CheckMusicVolume sits on the same object as its AudioSource.
        Sound(music, "menu_music").loop = true;
        music.AddComponent<CheckMusicVolume>();
    }

    static void Scenario01()
    {
        // The three target triggers are created before the cut scene and the lift, so their Awake
        // runs first. All three play the clip named "target_reached" from their own AudioSource.
        GameObject trigger1 = Solid("TransparentLiftTrigger_1");
        Sound(trigger1, "target_reached");
        var target1 = trigger1.AddComponent<TransparentLiftTrigger_1>();
        GameObject dummyBox4 = Solid("DummyBox4");
        Sound(dummyBox4, "target_reached");
        var finalTarget = dummyBox4.AddComponent<FinalTargetTrigger>();
        dummyBox4.AddComponent<CollisionCounter>();
        GameObject trigger2 = Solid("TransparentLiftTrigger_2");
        Sound(trigger2, "target_reached");
        var target2 = trigger2.AddComponent<TransparentLiftTrigger_2>();

        // The cut scene's Start disables the lift's controls before their own Start runs.
        GameObject cutSceneCamera = Make("CutSceneCamera", null, 0, 20, -30);
        cutSceneCamera.AddComponent<Camera>();
        cutSceneCamera.AddComponent<AudioListener>();
        // Event_End at 40 seconds equals the clip's length, so the last event falls on the clip's
        // final frame.
        Animated(cutSceneCamera, Placeholder("OpeningCutScene", 40, ("Event_Start", 0.5f), ("Path_2", 8),
            ("Audio_2", 9), ("Path_3", 16), ("Audio_3", 17), ("Event_4", 24), ("Event_End", 40)));
        var cutScene = cutSceneCamera.AddComponent<StartingCutScene>();
        GameObject voices = Make("OpeningAudio", cutSceneCamera);
        // The five sources share the OpeningAudio child. Index i holds opening_voice_(i + 1), so
        // openingAudio[0] plays opening_voice_1.
        cutScene.openingAudio = new AudioSource[5];
        for (int i = 0; i < 5; i++)
            cutScene.openingAudio[i] = Sound(voices, "opening_voice_" + (i + 1));
        var cameraSwitch = Make("CameraSwitch").AddComponent<ScissorCameraSwitch>();

        GameObject lift = Make("scissor_lift", null, 0, 1.75f, 0);
        Animation liftAnimation = Animated(lift, Placeholder("ScissorLiftUp", 10));
        // Drag 3 damps the lift's Rigidbody.
        lift.AddComponent<Rigidbody>().drag = 3;
        var vehicle = lift.AddComponent<VehicleController>();
        var movement = lift.AddComponent<scissorMovement>();
        var sounds = lift.AddComponent<ScissorSounds>();
        var collisions = lift.AddComponent<LiftCollisions>();
        var test = lift.AddComponent<TestScript>();
        Make("platform_back", lift, 0, 2, -1);
        GameObject platform = Make("platform", lift, 0, 2.2f, 0);
        // The control box's tag equals its name, and as a child of the platform it moves when the
        // platform rises.
        Solid("LiftControlBox", "LiftControlBox", platform);
        (cameraSwitch.fpsCamera, cameraSwitch.fpsAudio) = View("FPSCamera", platform);
        // The guards sit one unit either side of the lift's origin along local x.
        test.potholeGuard_Left = Make("PotholeGuard_Left", lift, -1, 0, 0);
        test.potholeGuard_Right = Make("PotholeGuard_Right", lift, 1, 0, 0);
        GameObject liftSounds = Make("LiftSounds", lift);
        sounds.MoveWhileDownAudio = Sound(liftSounds, "drive_low");
        sounds.MoveWhileUpAudio = Sound(liftSounds, "drive_high");
        sounds.PlatformUpAudio = Sound(liftSounds, "platform_up");
        sounds.PlatformDownAudio = Sound(liftSounds, "platform_down");
        sounds.LiftUpAudio = Sound(liftSounds, "lift_up");
        sounds.LiftUpFullAudio = Sound(liftSounds, "lift_up_full");
        sounds.HornAudio = Sound(liftSounds, "horn");
        (cameraSwitch.tpsCamera, cameraSwitch.tpsAudio) = View("TPSCamera");
        (cameraSwitch.folCamera, cameraSwitch.folAudio) = View("FollowCamera");

        // This is the very clip held as the Animation's default, ScissorLiftUp at 10 seconds, so
        // scissorMovement and the Animation refer to the same object.
        movement.objectAnimation = liftAnimation.clip;
        movement.platformA = platform.transform;
        movement.vc = vehicle;
        collisions.collisionClip = Clip("collision");
        collisions.textArea = new Rect(0.5f, 0.1f, 300, 60);

        // These markers must exist before the GameObject.Find calls in the cut-scene wiring below,
        // which look them up by name. Moving this loop after those calls would leave the m_path
        // and m_endtarget fields unset.
        foreach (string name in new[] { "TransparentPlatform1", "TransparentPlatform2", "TransparentPlatform3", "DummyBox2", "DummyBox3", "Path_1", "Path_2", "Path_3", "Path_4", "EndTarget" })
            Make(name);
        movement.triggerBox2 = Solid("TriggerBox2");
        Solid("Worker", "Worker");
        Solid("Pole");

        GameObject messageScreen = Hidden("MessageScreen");
        cutScene.message = messageScreen.AddComponent<Text>();
        cutScene.message.text = "[TITLE] - [SCENARIO] - [SUBTITLE]";
        cutScene.messageScreen = messageScreen;
        cutScene.skipBtn = Hidden("SkipButton");
        cutScene.uiInputControlBtn = Hidden("ControlButton");
        cutScene.uiInputControlPanel = Hidden("ControlPanel");
        cutScene.m_path1 = GameObject.Find("Path_1");
        cutScene.m_path2 = GameObject.Find("Path_2");
        cutScene.m_path3 = GameObject.Find("Path_3");
        cutScene.m_path4 = GameObject.Find("Path_4");
        cutScene.m_endtarget = GameObject.Find("EndTarget");
        cutScene.m_lift = lift;
        cutScene.cameraSwitch = cameraSwitch;
        cutScene.textArea = new Rect(0.5f, 0.3f, 600, 200);
        // Only these four behaviours are listed, so LiftCollisions and TestScript stay enabled
        // while the cut scene plays.
        cutScene.itemsToDisable = new Behaviour[] { movement, vehicle, sounds, cameraSwitch };

        // The chained assignments give one AudioClip instance to all three target scripts. Rect is
        // a struct, so each script receives its own copy of the text area.
        target1.scissorLift = target2.scissorLift = lift;
        target1.scissorLiftAnim = target2.scissorLiftAnim = liftAnimation;
        target1.collisionSound = target2.collisionSound = finalTarget.collisionSound = Clip("target_reached");
        target1.textArea = target2.textArea = finalTarget.textArea = new Rect(0.5f, 0.35f, 500, 200);
    }

    static void BoomLift()
    {
        // Created first so that its Awake, which connects or else starts listening, sets
        // UnityClient.instance and isMaster before any other script's Awake. Without --network no
        // client exists, and TransformSync finds instance null and stays idle.
        if (Network)
            Make("Network").AddComponent<UnityClient>();

        GameObject managerObject = Make("GameManager");
        var manager = managerObject.AddComponent<GameManager>();
        manager.audioSource = managerObject.AddComponent<AudioSource>();
        manager.audioClipHit = Clip("hit");
        manager.messageTipped = Hidden("MessageTipped");
        manager.messageCollided = Hidden("MessageCollided");
        manager.messageElectrical = Hidden("MessageElectrical");
        manager.messageLowerBoomLift = Hidden("MessageLowerBoomLift");
        manager.messageGoalsCompleted = Hidden("MessageGoalsCompleted");
        manager.goalCompletedTrigger = Solid("goal_complete_trigger");
        // The trigger keeps its Collider but starts inactive until GameManager turns it on.
        manager.goalCompletedTrigger.SetActive(false);
        manager.replayControls = Make("ReplayControls").AddComponent<ReplayControls>();
        manager.eventSystem = Make("EventSystem").AddComponent<EventSystem>();
        // GameManager holds the EventSystem and it starts disabled.
        manager.eventSystem.enabled = false;

        // The rig: the body stands the boom's local z upright; arm1 at 145 degrees is the lowered
        // boom (55 in world terms), and the cab hangs from the bracket that CabAutoBalance keeps level.
        GameObject root = Make("boom_lift");
        var lift = root.AddComponent<LiftController>();
        lift.carController = root.AddComponent<CarController>();
        root.AddComponent<Rigidbody>().drag = 0.1f;
        Sound(root, "engine").loop = true;
        GameObject body = Make("body", root, 0, 1, 0);
        body.transform.localRotation = Quaternion.Euler(-90, 0, 0);
        GameObject arm1 = Make("arm1", body, 0, 0, 1);
        GameObject arm1Corner = Make("arm1_corner", arm1, 0, 4, 0);
        GameObject arm2 = Make("arm2", arm1Corner);
        GameObject arm2Corner = Make("arm2_corner", arm2, 0, 4, 0);
        GameObject arm3 = Make("arm3", arm2Corner);
        GameObject arm3Corner = Make("arm3_corner", arm3, 0, 3, 0);
        GameObject arm4 = Make("arm4", arm3Corner);
        // With every rotation at identity, arm4_corner_root sits 4 + 4 + 3 - 1.2 + 2 = 11.8 units
        // along arm1's local y from arm1's origin.
        GameObject extended = Make("arm_extended", arm4, 0, -1.2f, 0);
        GameObject bracketRoot = Make("arm4_corner_root", extended, 0, 2, 0);
        // The bracket is a child of the root, not of the arm chain, so the arms' rotations do not
        // carry it. LiftController is given both the bracket and its root marker.
        GameObject bracket = Make("arm4_corner", root);
        GameObject cab = Make("cab", bracket, 0, 0, 0.5f);
        cab.transform.localRotation = Quaternion.Euler(90, 0, 0);
        GameObject arm5 = Make("arm5", cab);
        arm5.transform.localRotation = Quaternion.Euler(-150, 0, 0);
        GameObject track = Make("camera_track", root);
        (lift.fpsCamera, _) = View("fps_camera", track);
        // fps_camera is the only camera made active in this scene, together with its
        // AudioListener. The tps and follow cameras stay disabled as View left them.
        lift.fpsCamera.enabled = true;
        lift.fpsCamera.GetComponent<AudioListener>().enabled = true;
        // TransformSync keys poses by the path of names from the root, here
        // boom_lift/camera_track/fps_camera. Master and client must build identical names for the
        // poses to match.
        lift.fpsCamera.gameObject.AddComponent<CaveCameraTransformSync>();
        lift.fpsCamera.gameObject.AddComponent<PostProcessingBehaviour>();
        (lift.tpsCamera, _) = View("tps_camera", root);
        (lift.folCamera, _) = View("follow_camera", root);
        lift.steerDirection = Make("steer", root).AddComponent<SteerDirection>();

        lift.bodyRotator = body.transform;
        lift.arm1Rotator = arm1.transform;
        lift.arm2Rotator = arm2.transform;
        lift.arm3Rotator = arm3.transform;
        lift.arm4Rotator = arm4.transform;
        lift.arm5Rotator = arm5.transform;
        lift.armExtended = extended.transform;
        lift.cabRotator = cab.transform;
        lift.arm1CornerBracket = arm1Corner.transform;
        lift.arm2CornerBracket = arm2Corner.transform;
        lift.arm3CornerBracket = arm3Corner.transform;
        lift.arm4CornerBracket = bracket.transform;
        lift.arm4CornerBracketRoot = bracketRoot.transform;
        lift.cameraTrack = track.transform;
        GameObject audio = Make("audio", root);
        lift.audioGear = Sound(audio, "gear");
        lift.audioLiftU = Sound(audio, "lift_up");
        lift.audioLiftD = Sound(audio, "lift_down");
        lift.audioHorn = Sound(audio, "horn");
        lift.audioArmEx = Sound(audio, "arm_extend");
        lift.audioCabRot = Sound(audio, "cab_rotate");

        var cage = Solid("LiftCageTrigger").AddComponent<LiftCageTrigger>();
        cage.lift = lift;
        // Only the cage trigger sets checkForSceneColliders.
        cage.checkForSceneColliders = true;
        Solid("LiftEndTrigger").AddComponent<LiftEndTrigger>().lift = lift;
        Solid("GoalCompleteTrigger").AddComponent<GoalCompleteTrigger>().lift = lift;
        // Plain untagged colliders, named so that Program's enter and hit commands can pass them
        // as the other object.
        foreach (string name in new[] { "ground", "electrical", "collider", "liftstart" })
            Solid(name);

        GameObject help = Make("Help");
        Sound(help, "help");
        help.AddComponent<Help>().helpPanel = Hidden("HelpPanel");

        GameObject button = Make("MessageButton");
        var highlighter = button.AddComponent<Highlighter>();
        // The button Highlighter gets three sprites and a pressed color. The toggle's Highlighter
        // below has no icon and leaves uiType and usePressed unset.
        highlighter.uiType = Highlighter.UIType.button;
        highlighter.text = button.AddComponent<Text>();
        highlighter.text.text = "OK";
        highlighter.icon = button.AddComponent<Image>();
        highlighter.icon.sprite = new Sprite { name = "button_normal" };
        highlighter.iconImageHover = new Sprite { name = "button_hover" };
        highlighter.iconImagePressed = new Sprite { name = "button_pressed" };
        highlighter.colorEnter = new Color(1, 0.8f, 0);
        highlighter.colorPressed = new Color(0.5f, 0.5f, 0.5f);
        highlighter.usePressed = true;

        GameObject toggle = Make("OptionToggle");
        toggle.AddComponent<Toggle>();
        var toggleHighlighter = toggle.AddComponent<Highlighter>();
        toggleHighlighter.text = toggle.AddComponent<Text>();
        toggleHighlighter.text.text = "Option";
        toggleHighlighter.colorEnter = new Color(1, 0.8f, 0);
    }

    static void Extras()
    {
        GameObject coconutWin = Make("CoconutWin");
        Sound(coconutWin, "coconut_music");
        // Program's "targets N" command writes the static CoconutWin.targets directly and then
        // runs one frame.
        var win = coconutWin.AddComponent<CoconutWin>();
        win.winSound = Clip("targets_down");
        Make("powerCell", coconutWin, 0, 1, 0);
        win.cellPrefab = Host.Prefab("PowerCell");
        // The PowerCell script and the Collider are added to the object returned by Host.Prefab,
        // and cellPrefab holds that same object.
        win.cellPrefab.AddComponent<PowerCell>();
        win.cellPrefab.AddComponent<Collider>();

        GameObject player = Solid("Player", "Player");
        // The player stands five units back on z and one unit up, tagged Player, and holds both
        // the Shooter and the WinGame scripts.
        player.transform.localPosition = new Vector3(0, 1, -5);
        var shooter = player.AddComponent<Shooter>();
        shooter.bulletPrefab = Host.Prefab("bullet").AddComponent<Rigidbody>();
        var winGame = player.AddComponent<WinGame>();
        winGame.winClip = Clip("win");
        winGame.winSequence = Host.Prefab("WinSequence");
        GameObject fader = Host.Prefab("Fader");
        winGame.fader = fader.AddComponent<GUITexture>();
        fader.AddComponent<Fader>().loadGUI = Host.Prefab("LoadGUI").AddComponent<GUITexture>();

        GameObject hint = Make("Hint");
        // Both GUIText components start disabled, with their controlling scripts on the same
        // object.
        hint.AddComponent<GUIText>().enabled = false;
        hint.AddComponent<TextHints>();
        GameObject collisionText = Make("CollisionText");
        collisionText.AddComponent<GUIText>().enabled = false;
        collisionText.AddComponent<ShowCollisionText>();
        Solid("ArrowTrigger").AddComponent<ArrowCollisions>().m_arrow = Make("Arrow");
        Make("Slider", null, -1, 0, 0).AddComponent<Animator>();

        GameObject animatedLift = Make("AnimatedLift");
        Animated(animatedLift, Placeholder("LiftUp", 2), Placeholder("LiftDown", 2));
        animatedLift.AddComponent<AnimateLiftUpDown>();
        Solid("Lift").AddComponent<LiftUpDown>();
        Make("Platform").AddComponent<PlatformInOut>();
        GameObject elevator = Make("Elevator");
        Animated(elevator, Placeholder("ElevatorUp", 3), Placeholder("ElevatorDown", 3));
        elevator.AddComponent<ElevatorMovement>();
        GameObject twinLift = Make("TwinLift");
        var twin = twinLift.AddComponent<scissorMovement_DAEdit>();
        // The clip comes from the Animation's default, so objectAnimation is TwinLiftUp. platformA
        // and platformB are children of the twin lift.
        twin.objectAnimation = Animated(twinLift, Placeholder("TwinLiftUp", 10)).clip;
        twin.platformA = Make("platformA", twinLift).transform;
        twin.platformB = Make("platformB", twinLift).transform;

        // This Worker is built by Extras; Scenario01 makes its own Worker with the same tag.
        GameObject worker = Solid("Worker", "Worker");
        var workerCollision = worker.AddComponent<LiftCollisionWorker>();
        workerCollision.collisionAudio = Sound(worker, "worker_hit");
        workerCollision.textArea = new Rect(0.5f, 0.1f, 300, 60);
    }
}
