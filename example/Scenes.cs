// The game's scenes, built in code as Unity would build them from its scene files (which are not
// written here): the objects the scripts find by name, their Inspector values and the button wiring.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // Each level gets its own copy of the loop number; a lambda capturing n itself would see
        // its value after the loop, 8, for every level.
        Host.AddScene("MainMenu", MainMenu);
        Host.AddScene("LevelSelection", LevelSelection);
        for (int n = 1; n <= 7; n++)
        {
            int level = n;
            Host.AddScene("Level" + n, () => Level(level));
        }
    }

    static void MainMenu()
    {
        GameManagerObject();
        Obj("Directional Light").AddComponent<LightRotation>();
        var menu = Obj("MainMenu").AddComponent<MainMenuScript>();
        Press("Play", null, menu.Play);
        Press("Credits", null, menu.Credits);
        Press("Exit", null, menu.Exit);
        GameObject credits = Obj("CreditsImage");
        menu.creditsImage = credits.AddComponent<Image>();
        Label("CreditsText", credits, "Made by the bulldozer team");
        Press("Back", credits, menu.Back);
        // CreditsImage is hidden last, so its label and Back button are built but are neither
        // shown, found nor pressable until the panel is made active again.
        credits.SetActive(false);
    }

    static void LevelSelection()
    {
        GameManagerObject();
        GameObject prefabs = Obj("Prefabs");
        // Prefabs is inactive, so the LevelButton template under it is never shown, found or run;
        // a copy takes the button's own active flag, which is true, so it shows once it sits
        // outside Prefabs.
        prefabs.SetActive(false);
        GameObject button = Obj("LevelButton", prefabs);
        button.tag = "LevelButton";
        button.AddComponent<Image>();
        button.AddComponent<Button>();
        var levelButton = button.AddComponent<LevelButton>();
        levelButton.levelText = Label("LevelText", button);
        levelButton.scoreText = Label("ScoreText", button);
        levelButton.star1 = Star("Star1", button);
        levelButton.star2 = Star("Star2", button);
        levelButton.star3 = Star("Star3", button);

        var manager = Obj("LevelManager").AddComponent<LevelManager>();
        manager.grid = Obj("Grid").transform;
        manager.levelButton = button;
        manager.levelList = new List<LevelManager.Level>();
        for (int n = 1; n <= 7; n++)
            manager.levelList.Add(new LevelManager.Level { levelText = "" + n, unLocked = n == 1 ? 1 : 0, isInteractable = n == 1 });
        Press("Menu", null, manager.ToMenu);
        Press("Exit", null, manager.ExitGame);
        Press("Reset", null, manager.deletePref);
        Press("Ad", null, manager.adTest);
    }

    /// <summary>
    /// All seven levels share this build: BombTape and a LevelN manager only below 7, the cactus
    /// row and Goal only in level 1, and the barrel, crates, UFO and test objects only in level 7.
    /// </summary>
    static void Level(int n)
    {
        GameManagerObject();
        GameObject prefabs = Obj("Prefabs");
        prefabs.SetActive(false);
        GameObject rubble = Obj("Rubble", prefabs);
        // Rubble is a template under the inactive Prefabs, handed to each Wreck below.
        rubble.AddComponent<setFalse>();

        GameObject ground = Obj("Ground");
        ground.tag = "Ground";
        // The ground's top is at y 0, and it spans x -60 to 60 and z -110 to 30.
        Box(ground, new Vector3(120, 2, 140), new Vector3(0, -1, -40));
        GameObject start = Obj("Start", null, 0, 1, 0);

        var buttons = Obj("ButtonManager").AddComponent<ButtonManager>();
        buttons.bombTime = 2;
        buttons.bombTape = true;
        // Only Engine, StartEngine and BladeSound are kept in fields here; the other sounds are
        // plain named objects.
        AudioSource engine = Sound("Engine"), startEngine = Sound("StartEngine");
        Sound("Reverse");
        Sound("Explosive");
        buttons.bladeSound = Sound("BladeSound");
        Sound("rubbleSound");
        Sound("MushroomSound");
        Sound("gasPickUp");

        // It faces +z and drives to -z; the front collider is low, so only it touches low things.
        GameObject dozer = Obj("Bulldozer", null, 0, 1, 0);
        dozer.tag = "Player";
        var body = dozer.AddComponent<Rigidbody>();
        body.drag = 1;
        var move = dozer.AddComponent<accelometerMove>();
        move.rb = body;
        // The body box spans y -0.6 to 1.0 around the dozer's y of 1, so its bottom sits 0.4 above
        // the ground; the front box spans y -1.0 to -0.6 and z -2.2 to -1.4, reaching down to the
        // ground ahead of the body.
        move.colliderThis = Box(dozer, new Vector3(2, 1.6f, 4), new Vector3(0, 0.2f, 0));
        move.colliderRamp = Box(dozer, new Vector3(2, 0.4f, 0.8f), new Vector3(0, -0.8f, -1.8f));
        move.buttonmanagerScript = buttons;
        move.bulldozer = dozer;
        move.StartDestination = start.transform;
        move.engine = engine;
        move.backingSpeed = 5;
        move.maxMoveForce = 20;
        move.moveForceMultiplySpeed = 10;
        move.boostForceMultiplySpeed = 10;
        move.rotationSpeed = 3;
        move.boostGasMax = 100;
        move.boostGas = 60;
        move.boostGasReduce = 20;
        // camspot sits 12 behind and 5 above, turned 180 degrees to look along -z and pitched 20
        // degrees down; the camera below takes the same pose at height 6.
        Obj("camspot", dozer, 0, 5, 12).transform.localRotation = Quaternion.Euler(20, 180, 0);
        Obj("CarryingSpot", dozer, 0, 2.5f, -3.5f);
        Obj("blade", dozer, 0, 0, -2.5f).AddComponent<Animator>();

        GameObject container = Obj("CameraContainer");
        GameObject camera = Obj("Main Camera", container, 0, 6, 12);
        camera.tag = "MainCamera";
        camera.transform.localRotation = Quaternion.Euler(20, 180, 0);
        camera.AddComponent<Camera>();
        var follow = camera.AddComponent<CameraFollow>();
        follow.cameraSpeed = 5;
        follow.cameraContainer = container;
        // CameraFollow and gyroCamera share one container, which is the camera's parent.
        camera.AddComponent<gyroCamera>().cameraContainer = container;
        Obj("GyroCameraSpot", null, 0, 30, -40);

        GameObject ui = Obj("UICanvas");
        var uiCanvas = ui.AddComponent<Canvas>();
        Label("Score", ui);
        Text timerText = Label("TimerText", ui);
        GameObject pedals = Obj("thrust_brake", ui);
        foreach (string pedal in new[] { "Thrust", "Brake" })
        {
            // Pedal in Program.cs accepts Thrust, Brake and Boost only while these objects are
            // active.
            GameObject shown = Obj(pedal, pedals);
            shown.AddComponent<Image>();
            shown.AddComponent<Animator>();
        }
        GameObject boost = Obj("Boost", ui);
        boost.AddComponent<Image>();
        boost.AddComponent<Animator>();
        Obj("text_meters", ui);
        Obj("Needle", ui).AddComponent<SpeedMeter>();
        move.boostSlider = Obj("BoostSlider", ui).AddComponent<Slider>();
        // Press returns the button's object, so an Animator can be added to it directly.
        Press("Bomb", ui, buttons.bombButton).AddComponent<Animator>();
        Press("Blade", ui, buttons.bladeRaise).AddComponent<Animator>();
        if (n < 7)
            Obj("BombTape", ui).AddComponent<Image>();
        Press("InGameMenu", ui, buttons.inGameMenu);
        Press("Gyro", ui, buttons.gyroButton);

        GameObject menu = Obj("InGameMenuImage");
        buttons.inGameMenuImage = menu.AddComponent<Image>();
        Press("Resume", menu, buttons.inGameMenuExit);
        Press("LevelSelect", menu, buttons.LevelSelect);
        Press("Retry", menu, buttons.ReloadScene);
        Press("Quit", menu, buttons.ExitGame);
        // The in-game menu is built and then hidden, so its four buttons can't be pressed until it
        // is active.
        menu.SetActive(false);

        GameObject procent = Obj("ProcentCanvas");
        buttons.procentCanvas = procent.AddComponent<Canvas>();
        Text procentText = Label("ProcentText", procent);
        procentText.gameObject.AddComponent<ProcentCount>().procentText = procentText;

        GameObject startCanvas = Obj("StartCanvas");
        startCanvas.AddComponent<Canvas>();
        var levelStart = startCanvas.AddComponent<LevelStart>();
        GameObject startImage = Obj("StartImage", startCanvas);
        levelStart.startImage = startImage.AddComponent<Image>();
        levelStart.startext = Label("StartText", startImage, "Level " + n);
        // StartButton calls countStart, and LevelStart also gets the Button itself.
        levelStart.LevelStartCountButton = Press("StartButton", startImage, levelStart.countStart).GetComponent<Button>();
        levelStart.startEngine = startEngine;
        levelStart.engine = engine;

        var timer = Obj("TimerManager").AddComponent<Timer>();
        timer.maxTime = 30;
        timer.timerText = timerText;

        GameObject resultCanvas = Obj("ResultCanvas");
        resultCanvas.AddComponent<Canvas>();
        var results = resultCanvas.AddComponent<ResultCanvasManager>();
        GameObject panel = Obj("Results", resultCanvas);
        results.results = panel.AddComponent<Image>();
        results.ResultScore = Label("ResultScore", panel);
        results.star1 = Star("Star1", panel);
        results.star2 = Star("Star2", panel);
        results.star3 = Star("Star3", panel);
        Press("Next", panel, results.LevelSelect);
        Press("Again", panel, results.ReloadScene);
        // Results and its stars stay hidden; the stars are inactive twice over, once by Star and
        // once by their panel.
        panel.SetActive(false);
        results.UIcanvas = uiCanvas;
        results.procentCanvas = buttons.procentCanvas;

        // Straight ahead along -z at x 0 come the tree at 15, the fence at 25, the gas can at 35,
        // the house at 50 and the mushroom at 65; each box's bottom is at y 0, as with the tree's
        // 5-high box centred at 2.5.
        GameObject tree = Obj("Tree", null, 0, 2.5f, -15);
        Box(tree, new Vector3(1, 5, 1), new Vector3());
        tree.AddComponent<Points_Trees>().pointsToGet = 100;
        GameObject fence = Obj("Fence", null, 0, 0.5f, -25);
        Box(fence, new Vector3(6, 1, 0.5f), new Vector3());
        var fencePoints = fence.AddComponent<givingPoints>();
        fencePoints.pointsToGet = 50;
        fencePoints.accelometerMoveScript = move;
        GameObject can = Obj("GasCan", null, 0, 0.5f, -35);
        Box(can, new Vector3(1, 1, 1), new Vector3()).isTrigger = true;
        can.AddComponent<PickUps>().gasToGet = 30;
        Wreck(Obj("House", null, 0, 2, -50), new Vector3(6, 4, 6), rubble, 10);
        GameObject mushroom = Obj("Mushroom", null, 0, 1, -65);
        mushroom.tag = "Mushroom";
        Wreck(mushroom, new Vector3(2, 2, 2), rubble, 5);

        // n runs from 1 to 7 through Register; level 7 gets a null manager, and since the switch
        // has no case 7, that null is never dereferenced.
        GameObject manager = n < 7 ? Obj("Level" + n + "Manager") : null;
        // All six managers get the same star thresholds: 50, 500 and 1500.
        float star1 = 50, star2 = 500, star3 = 1500;
        switch (n)
        {
            case 1: { var m = manager.AddComponent<Level1Manager>(); m.star1Score = star1; m.star2Score = star2; m.star3Score = star3; break; }
            case 2: { var m = manager.AddComponent<Level2Manager>(); m.star1Score = star1; m.star2Score = star2; m.star3Score = star3; break; }
            case 3: { var m = manager.AddComponent<Level3Manager>(); m.star1Score = star1; m.star2Score = star2; m.star3Score = star3; break; }
            case 4: { var m = manager.AddComponent<Level4Manager>(); m.star1Score = star1; m.star2Score = star2; m.star3Score = star3; break; }
            case 5: { var m = manager.AddComponent<Level5Manager>(); m.star1Score = star1; m.star2Score = star2; m.star3Score = star3; break; }
            case 6: { var m = manager.AddComponent<Level6Manager>(); m.star1Score = star1; m.star2Score = star2; m.star3Score = star3; break; }
        }

        if (n == 1)
        {
            GameObject count = Obj("CountCanvas");
            buttons.countCanvas = count.AddComponent<Canvas>();
            Label("cactusCountText", count);
            // A row along +x, to the bulldozer's left: turned left, it drives through them.
            for (int i = 0; i < 18; i++)
            {
                // Cactus i stands at x 5 + 3i, so the 18 of them run from x 5 to 56, 3 apart, on
                // ground that ends at 60.
                GameObject cactus = Obj("Cactus", null, 5 + 3 * i, 1, 0);
                Box(cactus, new Vector3(1, 2, 1), new Vector3());
                cactus.AddComponent<Objectcount>();
            }
            // Goal is a 2 by 6 trigger at x -15, on the side opposite the cacti.
            GameObject goal = Obj("Goal", null, -15, 1, 0);
            Box(goal, new Vector3(2, 2, 6), new Vector3()).isTrigger = true;
            var reached = goal.AddComponent<Goal>();
            reached.timerScript = timer;
            reached.buttonManagerScript = buttons;
            reached.accelometerMoveScript = move;
        }

        if (n == 7)
        {
            GameObject barrel = Obj("Barrel", null, 6, 0.5f, -12);
            barrel.tag = "Bomb";
            barrel.AddComponent<Rigidbody>();
            Box(barrel, new Vector3(1, 1, 1), new Vector3());
            var blast = barrel.AddComponent<MassExplosionScript>();
            blast.explosive = barrel;
            blast.pointsToGet = 10;
            // A radius of 8 from the barrel at x 6 reaches both crates, which are 5.2 and 6.8 away
            // along x at the same z.
            blast.radius = 8;
            blast.force = 10;
            blast.destroyBombObjectTime = 1;
            Crate(-0.8f);
            Crate(0.8f);
            // The UFO sits where CarryingSpot does, 2.5 up and 3.5 ahead, with its accelometerMove
            // turned off.
            GameObject ufo = Obj("UFO", dozer, 0, 2.5f, -3.5f);
            ufo.tag = "ufo";
            Box(ufo, new Vector3(1.5f, 1, 1.5f), new Vector3());
            ufo.AddComponent<accelometerMove>().enabled = false;
            GameObject testCamera = Obj("TestCamera", null, 0, 10, 10);
            testCamera.AddComponent<Camera>();
            testCamera.AddComponent<Cameratesting>();
            GameObject ball = Obj("Ball", null, -8, 0.5f, -6);
            ball.AddComponent<Rigidbody>();
            ball.AddComponent<SphereCollider>();
            ball.AddComponent<Movement>().MoveForce = 10;
            GameObject popup = Obj("ScorePopup", null, 0, 3, -10);
            popup.AddComponent<Text>().text = "+100";
            popup.AddComponent<scoreTextMovemenet>();
        }
    }

    static void GameManagerObject()
    {
        // Each scene builder calls this first, so GameManager's components come first in Host's
        // creation-ordered frames and get Awake, Start and Update before the rest.
        GameObject manager = Obj("GameManager");
        manager.AddComponent<AudioSource>();
        manager.AddComponent<GameManager>();
    }

    // A crate with its solid box first, then a trigger sphere above it that doesn't reach the ground.
    static void Crate(float x)
    {
        GameObject crate = Obj("Crate", null, x, 0.5f, -12);
        crate.AddComponent<Rigidbody>();
        Box(crate, new Vector3(1, 1, 1), new Vector3());
        var reach = crate.AddComponent<SphereCollider>();
        reach.center = new Vector3(0, 1.5f, 0);
        // For a crate at y 0.5 the sphere spans y 0.8 to 3.2, overlapping the top of the box,
        // which ends at 1.0, and staying clear of the ground.
        reach.radius = 1.2f;
        reach.isTrigger = true;
        crate.AddComponent<carryingObjects>();
    }

    static void Wreck(GameObject target, Vector3 size, GameObject rubble, float scoreToGet)
    {
        Box(target, size, new Vector3());
        // Every wreck gets durability and bombDurability of 5, its own score and the shared Rubble
        // template.
        var destruction = target.AddComponent<Destruction>();
        destruction.durability = 5;
        destruction.bombDurability = 5;
        destruction.scoreToGet = scoreToGet;
        destruction.destructionPiece = rubble;
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var made = new GameObject(name);
        // SetParent with false makes the given position local to the parent; a null parent leaves
        // a root object, and Host's Load destroys every root not kept by DontDestroyOnLoad.
        made.transform.SetParent(parent?.transform, false);
        made.transform.localPosition = new Vector3(x, y, z);
        return made;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject Press(string name, GameObject parent, Action onClick)
    {
        GameObject made = Obj(name, parent);
        made.AddComponent<Button>().onClick.AddListener(onClick);
        return made;
    }

    static GameObject Star(string name, GameObject parent)
    {
        GameObject star = Obj(name, parent);
        star.AddComponent<Image>();
        star.SetActive(false);
        return star;
    }

    static AudioSource Sound(string name) => Obj(name).AddComponent<AudioSource>();

    static BoxCollider Box(GameObject target, Vector3 size, Vector3 center)
    {
        var box = target.AddComponent<BoxCollider>();
        box.size = size;
        box.center = center;
        return box;
    }
}
