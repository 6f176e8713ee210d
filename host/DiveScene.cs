// The start (host/): builds in code the one scene the Unity player would load, with the inspector
// values the scripts read, and the prefabs outside it. Art and sound are blank placeholders.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class DiveScene
{
    /// <summary>
    /// The last index, DiveCount - 1 (25), is the airplane dive, and Build places the airplane
    /// prefab from that dive's spawn location.
    /// </summary>
    public const int DiveCount = 26;

    /// <summary>Prefabs by name; they are outside the scene until instantiated.</summary>
    public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();

    /// <summary>The panels, labels, toggles and buttons, by the field they fill, in screen order.</summary>
    public static readonly List<GameObject> Ui = new List<GameObject>();

    // Which UI object stands under which; the rest stand at the top.
    const string Layout =
        "panelMainMenu: soundMainMenu;" +
        "panelChooseCharacter: ninjaLock ninjaTexture raptorLock raptorTexture buttonStartFromCloseUp;" +
        "panelPurchase: buttonPurchaseAll buttonPurchase buttonRestorePurchases;" +
        "panelSettings: advancedModeText checkboxExpertMode soundPause simpleWaterToggle toggleTutorial buttonResume;" +
        "panelDiveAttempt: diveNumber diveHeight diveDescription headOrFeetFirst diveAttempt scoreText divePower altitude TuckButton PikeButton;" +
        "panelDiveResults: diveResult diveGrade diveAccuracyPercent diveAccuracyGrade diveEntryAngle diveEntryGrade resultsScoreBase resultsScoreDiveScore resultsScoreBonus1 resultsScoreBonus2 resultsScoreFinal scoreTextDiveAttempt;" +
        "panelGameComplete: finalScoreText highScoreText unlockedNewCharactersLabel unlockedCharactersGrids buttonContinue;" +
        "unlockedCharactersGrids: unlockedNinjaFace unlockedRaptorFace;" +
        "tutorialPanel: tuturialOne tuturialTwo tuturialThree";

    /// <summary>
    /// Each name here is switched off only after ArrangeUi has parented the objects, so everything
    /// under a hidden panel is also inactive in the hierarchy and Host.Screen skips it.
    /// </summary>
    const string Hidden = "panelChooseCharacter panelMoreGames panelOverlay panelDiveAttempt panelDiveResults panelSettings panelGameComplete " +
        "panelPurchase tutorialPanel JumpButton buttonResume buttonContinue unlockedNewCharactersLabel unlockedNinjaFace unlockedRaptorFace";

    // One object can fill fields of different names.
    static readonly Dictionary<string, string> Aliases = new Dictionary<string, string>
    {
        { "panelDiverResults", "panelDiveResults" }, { "hiddenJumpButton", "JumpButton" }, { "startDiveButton", "JumpButton" },
        { "tuckButton", "TuckButton" }, { "pikeButton", "PikeButton" },
    };

    /// <summary>
    /// The order matters: first plain scene objects, then the named UI buttons and links, then the
    /// scripts whose UI fields FillUi completes, then the layout, and last the toggle setup, which
    /// uses fields only FillUi sets.
    /// </summary>
    public static void Build()
    {
        // Both lists are static and outlive a scene reset. Clearing them stops UiObject from
        // handing back an object from an earlier build, since it reuses any object already in Ui
        // with the same name.
        Prefabs.Clear();
        Ui.Clear();

        new GameObject("MessengerHelper").AddComponent<MessengerHelper>();
        new GameObject("GameManager").AddComponent<GameManager>();

        GameObject splash = new GameObject("SplashParticles");
        ParticleSystem particles = splash.AddComponent<ParticleSystem>();
        splash.AddComponent<SplashParticles>();

        UltimateToonWaterC toonWater = new GameObject("Toon Water").AddComponent<UltimateToonWaterC>();
        GameObject water = new GameObject("Water Plane");
        water.AddComponent<WaterPlane>().waveWater = toonWater;
        // With the plane at the origin, the box is 1 tall and centred 0.5 below it, so it spans y
        // -1 to 0 and 2000 across in x and z.
        Box(water, new Vector3(0, -0.5f, 0), new Vector3(2000, 1, 2000)).isTrigger = true;

        GoogleAnalyticsV4 ga = new GameObject("GoogleAnalytics").AddComponent<GoogleAnalyticsV4>();
        BuildSounds();
        new GameObject("Ads").AddComponent<Ads>();
        new GameObject("OnlineFeatures").AddComponent<OnlineFeatures>();

        GameObject camera = new GameObject("Camera");
        CameraOrbit orbit = camera.AddComponent<CameraOrbit>();
        orbit.xSpeed = 10;
        orbit.distance = 40;
        orbit.height = 15;
        CameraTransistion transition = camera.AddComponent<CameraTransistion>();
        transition.speed = 2;
        camera.AddComponent<DiveCamera>();
        Transform cameraLocation = new GameObject("CameraLocation").transform;
        cameraLocation.position = new Vector3(14, 8, 6);
        // The camera spot at (14, 8, 6) is turned to face the point (0, 6, 3).
        cameraLocation.rotation = Quaternion.LookRotation(new Vector3(0, 6, 3) - cameraLocation.position);

        GameObject platform = new GameObject("Platform");
        MeshRenderer platformRenderer = platform.AddComponent<MeshRenderer>();
        // The rock box sits 5 below the platform and 1.5 along z, and is 8 tall, so it spans from
        // 9 to 1 units below the platform.
        Box(Child(platform, "Rocks", new Vector3(0, -5, 1.5f)), Vector3.zero, new Vector3(4, 8, 4));

        // Heights rise 2 m a dive from 10 m; the last dive is from the airplane.
        List<DiveMananger.Dive> dives = new List<DiveMananger.Dive>();
        for (int i = 0; i < DiveCount; i++)
        {
            // Worked values: i 0 gives 10 m, i 1 gives 12 m and i 24 gives 58 m, while i 25, the
            // last, jumps to 100 m.
            float height = i == DiveCount - 1 ? 100 : 10 + 2 * i;
            Transform location = new GameObject("Dive " + (i + 1)).transform;
            location.position = new Vector3(0, height, 0);
            // Integer division steps difficulty and multiplier in groups. Difficulty is 2 for i 0
            // to 2 and 10 for i 24 and 25. The multiplier is 1 for i 0 to 4 and 6 for i 25.
            // divePower climbs from 0.3 to 0.8. Spawn and diver share one transform, and the
            // camera offset is 0 for the first, 10 m dive.
            dives.Add(new DiveMananger.Dive
            {
                diveName = i == DiveCount - 1 ? "Airplane Jump" : string.Empty,
                spawnLocation = location,
                diverLocation = location,
                cameraPositionOffset = new Vector3(0, height - 10, 0),
                difficulty = 2 + i / 3,
                divePower = 0.3f + 0.02f * i,
                attempts = 3,
                scoreMultiplier = 1 + i / 5,
            });
        }

        GameObject bird = new GameObject("Bird");
        bird.AddComponent<Animation>();
        Bird birdScript = bird.AddComponent<Bird>();
        birdScript.switchTimeMinimum = 2;
        birdScript.switchTimeMaximum = 6;

        GameObject divePower = new GameObject("DivePower");
        // The target is a child one unit above the DivePower object, so it moves with it.
        divePower.AddComponent<DivePower>().target = Child(divePower, "DivePowerTarget", new Vector3(0, 1, 0)).transform;
        new GameObject("ScreenShotter").AddComponent<ScreenShotter>();

        // The UI: buttons first, so the fields find them by name.
        GameObject jump = UiObject("JumpButton");
        jump.AddComponent<StartJumpAndSetPower>();
        jump.AddComponent<UIButton>();
        // The enum names give the objects TuckButton and PikeButton, which are the names Layout
        // and the tuckButton and pikeButton aliases point at.
        foreach (ButtonActionTypes action in new[] { ButtonActionTypes.Tuck, ButtonActionTypes.Pike })
        {
            GameObject button = UiObject(action + "Button");
            button.AddComponent<ButtonActions>().buttonAction = action;
            button.AddComponent<UIButton>();
        }
        // There is one link per MyGame value except None. UiObject creates panelMoreGames on the
        // first pass and returns that same object afterwards, so all links share one parent. That
        // panel is not in Layout, so it stays at the top, and Hidden switches it off.
        foreach (UILinkToApp.MyGame game in Enum.GetValues(typeof(UILinkToApp.MyGame)))
        {
            if (game == UILinkToApp.MyGame.None) continue;
            UILinkToApp link = UiObject("Link" + game).AddComponent<UILinkToApp>();
            link.platform = UILinkToApp.Platform.GooglePlay;
            link.myGame = game;
            link.transform.parent = UiObject("panelMoreGames").transform;
        }

        GUIInteraction gui = new GameObject("GUI").AddComponent<GUIInteraction>();
        DiveMananger manager = new GameObject("DiveManager").AddComponent<DiveMananger>();
        ReferenceLocker locker = new GameObject("ReferenceLocker").AddComponent<ReferenceLocker>();

        gui.cameraOrbit = orbit;
        gui.cameraTransition = transition;
        gui.startingCameraLocation = cameraLocation;
        gui.diveManager = manager;
        gui.ga = ga;
        // BuildDiver returns the prefab root. Only Male and Female are handed to the GUI; Ninja
        // and Raptor can be reached only through Prefabs, by name.
        gui.diverMale = BuildDiver("Male").transform;
        gui.diverFemale = BuildDiver("Female").transform;
        BuildDiver("Ninja");
        BuildDiver("Raptor");
        // DiverClose is a bare prefab that carries the script alone.
        Prefab(new GameObject("DiverClose")).AddComponent<DiverClose>();

        manager.dives = dives;
        manager.platform = platform.transform;
        manager.platformRenderer = platformRenderer;
        manager.cameraLocation = cameraLocation;
        manager.diveCamera = camera.transform;
        manager.cameraTransition = transition;
        // The airplane sits 1 below the last dive's 100 m spot, at (0, 99, 0).
        manager.airplane = BuildAirplane(dives[DiveCount - 1].spawnLocation.position).transform;

        locker.splash = particles;
        locker.platform = platform.transform;
        locker.waterPlane = water.transform;

        // FillUi must come before ArrangeUi, because ArrangeUi parents and reorders only objects
        // that already exist. An object FillUi created afterwards would sit at the end of Ui,
        // outside the screen order and outside its panel.
        FillUi(gui);
        FillUi(manager);
        FillUi(locker);
        ArrangeUi();

        // Both sound toggles start checked and both character textures start gray. Each toggle's
        // onChange list then gets its GUIInteraction handler.
        gui.soundMainMenu.value = true;
        gui.soundPause.value = true;
        gui.ninjaTexture.color = gui.raptorTexture.color = Color.gray;
        gui.soundMainMenu.onChange.Add(gui.SoundClickedMain);
        gui.soundPause.onChange.Add(gui.SoundClickedPause);
        gui.checkboxExpertMode.onChange.Add(gui.AdvancedModeClicked);
        gui.simpleWaterToggle.onChange.Add(gui.SimpleWaterChanged);
        gui.toggleTutorial.onChange.Add(gui.CheckboxTutorialClicked);
    }

    /// <summary>Sounds 0 and 1 (music) have their own sources; 2-4 are splashes, 8-9 hits.</summary>
    static void BuildSounds()
    {
        // The root source gets no clip. Only sounds 0 and 1 get a child source, named after their
        // clip and holding it; the other sounds get no audioSource here.
        GameObject player = new GameObject("SoundPlayer");
        player.AddComponent<AudioSource>();
        SoundPlayer sounds = player.AddComponent<SoundPlayer>();
        string[] clips = { "Theme", "Waves", "Splash 1", "Splash 2", "Splash 3", "Unused 5", "Unused 6", "Unused 7", "Hit 1", "Hit 2" };
        for (int i = 0; i < clips.Length; i++)
        {
            // Worked values: Waves (1) plays at a fixed 0.2 volume and the rest at 1. Sounds from
            // index 2 on vary pitch between 0.9 and 1.1. Hit 1 and Hit 2 (8 and 9) get a 0.3 delay
            // between sounds.
            SoundPlayer.Sound s = new SoundPlayer.Sound
            {
                clip = new AudioClip { name = clips[i] },
                volumeRange = i == 1 ? new Vector2(0.2f, 0.2f) : new Vector2(1, 1),
                pitchRange = i < 2 ? new Vector2(1, 1) : new Vector2(0.9f, 1.1f),
                delayBetweenSounds = i >= 8 ? 0.3f : 0,
            };
            if (i < 2)
            {
                s.audioSource = Child(player, clips[i], Vector3.zero).AddComponent<AudioSource>();
                s.audioSource.clip = s.clip;
            }
            sounds.sounds.Add(s);
        }
    }

    /// <summary>Diver, Splash, a kinematic body and a box on the root; the model first; the ragdoll inactive.</summary>
    static GameObject BuildDiver(string name)
    {
        GameObject root = new GameObject(name);
        Diver diver = root.AddComponent<Diver>();
        root.AddComponent<Splash>();
        root.AddComponent<Rigidbody>().isKinematic = true;
        // The root box spans 0 to 2 above the root. Diver.Crash disables the root's collider
        // through GetComponent<Collider>, which finds this box.
        Box(root, new Vector3(0, 1, 0), new Vector3(0.5f, 2, 0.5f));
        diver.spawnOffset = new Vector3(0.5f, 0, 0);

        // The model must be the root's first child, because Diver.Crash hides
        // transform.GetChild(0) when the ragdoll takes over.
        GameObject model = Child(root, "Model", Vector3.zero);
        model.AddComponent<Animator>();
        model.AddComponent<EventControls>();
        diver.cameraTarget = Child(root, "CameraTarget", new Vector3(0, 1, 0)).transform;

        GameObject ragdoll = Child(root, "Ragdoll", Vector3.zero);
        diver.ragdoll = ragdoll.AddComponent<RagdollDiver>();
        diver.ragdoll.resetTime = 3;
        diver.ragdoll.timeBetweenHitSounds = 0.25f;
        ragdoll.AddComponent<Rigidbody>();
        Box(ragdoll, new Vector3(0, 0.5f, 0), new Vector3(0.5f, 1, 0.5f));
        // The ragdoll starts inactive. Diver.Crash fills in its references, activates it and gives
        // its body the diver's velocity.
        ragdoll.SetActive(false);
        return Prefab(root);
    }

    static GameObject BuildAirplane(Vector3 position)
    {
        GameObject plane = new GameObject("Airplane");
        plane.transform.position = position + new Vector3(0, -1, 0);
        plane.AddComponent<AirPlane>();
        Child(plane, "Prop", new Vector3(0, 0, 3)).AddComponent<Prop>().speed = 720;
        Child(plane, "EngineSource", Vector3.zero).AddComponent<AudioSource>().clip = new AudioClip { name = "Engine" };
        return Prefab(plane);
    }

    static GameObject Prefab(GameObject root)
    {
        // Prefabs is keyed by the root's name, so a later prefab with the same name replaces the
        // earlier entry. Host.Argument looks names up here before it searches the scene.
        Engine.MakePrefab(root);
        Prefabs[root.name] = root;
        return root;
    }

    static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject child = new GameObject(name);
        // The parent is set before localPosition, so the offset given is measured from the parent.
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }

    static Collider Box(GameObject go, Vector3 center, Vector3 size)
    {
        Collider box = go.AddComponent<Collider>();
        box.center = center;
        box.size = size;
        return box;
    }

    static GameObject UiObject(string name)
    {
        // The name is the key: the first object with a name is returned for every later request,
        // so each name appears once in Ui. Unity's bool test on found is false for null.
        GameObject found = Ui.Find(g => g.name == name);
        if (found) return found;
        found = new GameObject(name);
        Ui.Add(found);
        return found;
    }

    /// <summary>Each empty UI field gets the object named after it.</summary>
    static void FillUi(MonoBehaviour script)
    {
        // Only fields of type GameObject, or of exactly one of these five component types, are
        // filled; a field of any other type, such as Transform, is left alone.
        Type[] kinds = { typeof(UILabel), typeof(UIToggle), typeof(UITexture), typeof(UIGrid), typeof(UIButton) };
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            bool isObject = field.FieldType == typeof(GameObject);
            // A field that already holds a live object, set in Build or by an earlier FillUi, is
            // skipped. The Unity Object test also treats a destroyed object as empty and refills
            // it.
            if ((!isObject && Array.IndexOf(kinds, field.FieldType) < 0) || field.GetValue(script) as UnityEngine.Object) continue;
            // The alias, if there is one, names the object: a field called startDiveButton or
            // hiddenJumpButton gets the JumpButton object.
            GameObject go = UiObject(Aliases.TryGetValue(field.Name, out string alias) ? alias : field.Name);
            // A component field reuses a component of exactly that type already on the object, or
            // else adds one. So fields of the same name in different scripts share one object and
            // one component.
            field.SetValue(script, isObject ? (object)go : go.GetComponent(field.FieldType) ?? go.AddComponent(field.FieldType));
        }
    }

    static void ArrangeUi()
    {
        // Each group reads "parent: children". Groups may come in any order: putting the grid
        // under its panel and the faces under the grid gives the same tree either way.
        foreach (string group in Layout.Split(';'))
        {
            string[] parts = group.Split(':');
            // Dropping empty entries absorbs the space after the colon; the parent name is trimmed
            // separately.
            foreach (string child in parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries))
                UiObject(child).transform.parent = UiObject(parts[0].Trim()).transform;
        }
        // Switching off a panel leaves its children's own flags on, so showing the panel later
        // shows them too. Children listed here, such as the faces and the label, stay off until
        // they are shown themselves.
        foreach (string name in Hidden.Split(' ')) UiObject(name).SetActive(false);
        // Screen order: each top object followed by what stands under it.
        List<GameObject> ordered = new List<GameObject>();
        // Only objects with no parent start a tree. Each one is followed directly by everything
        // under it, and the nested grid by its faces.
        foreach (GameObject go in Ui)
            if (go.transform.parent is null) AddTree(go, ordered);
        Ui.Clear();
        Ui.AddRange(ordered);
    }

    static void AddTree(GameObject go, List<GameObject> ordered)
    {
        ordered.Add(go);
        // The walk is depth first, over every child transform in order, not only over objects in
        // the Ui list.
        foreach (Transform child in go.transform) AddTree(child.gameObject, ordered);
    }
}
