// The host's part of the scene "Game": in Unity the scene file, the prefabs and the art create these objects.
// Here the assets are made once and kept across loads, and a builder registered with the SceneManager stand-in
// creates the scene's objects with the real game components and sets their fields as the scene would. The
// screen is a console: each game event is printed as the screen would show it.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class GameScene
{
    /// <summary>
    /// The inactive holder of every prefab; once it is set, Register skips createAssets, so the
    /// prefabs and materials outlive each load of the scene.
    /// </summary>
    static GameObject _assets;
    /// <summary>
    /// One material per ObjectColor, named after it and in declaration order, so DoorColor, value
    /// 4, finds its material at index 4; build hands this array to ThemeController.objectMaterials.
    /// </summary>
    static Material[] _materials;
    static Material _water;
    static GameObject _platform;
    static GameObject _splash;
    /// <summary>
    /// The level named by the latest onNewGame or onNextLevel event; look reads its index and
    /// bricks.
    /// </summary>
    static Level _current;

    /// <summary>
    /// Must run before SceneManager.LoadScene("Game"), because the load looks the builder up by
    /// that name.
    /// </summary>
    public static void Register()
    {
        if (_assets == null) createAssets();
        SceneManager.Register("Game", build);
    }

    /// <summary>
    /// SetParent keeps the world position, so the position is set afterwards as a local one: x, y
    /// and z are offsets from parent, or world values when parent is null.
    /// </summary>
    static GameObject create(string name, Transform parent, float x = 0, float y = 0, float z = 0)
    {
        var obj = new GameObject(name);
        obj.transform.SetParent(parent);
        obj.transform.localPosition = new Vector3(x, y, z);
        return obj;
    }

    /// <summary>The prefabs sit under an inactive holder, so they never run.</summary>
    static void createAssets()
    {
        _assets = new GameObject("Assets");
        // Made inactive before any component is added, so AddComponent below awakes none of the
        // prefab scripts and the frames skip them; DontDestroyOnLoad then spares the holder when a
        // scene load destroys the root objects.
        _assets.SetActive(false);
        Object.DontDestroyOnLoad(_assets);
        _materials = Enum.GetNames(typeof(ObjectColor)).Select(name => new Material(name)).ToArray();
        _water = new Material("Water");

        // Each character of the string names one brick prefab; the four prefabs, in that order,
        // become the level's shapes.
        var shapes = "BSCP".Select(shape =>
        {
            var brick = create(shape.ToString(), _assets.transform);
            brick.AddComponent<MeshRenderer>();
            brick.AddComponent<BoxCollider>();
            // FreezeAll includes the three position bits, so Rigidbody.move zeroes the velocity
            // every step and the brick keeps its place.
            brick.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            brick.AddComponent<ThemedObject>();
            brick.AddComponent<Brick>();
            return brick;
        }).ToArray();

        // The platform's fields point at its own children; Instantiate redirects such references
        // to the copies, so each platform clone drives its own gate, door and markers.
        var root = create("Platform", _assets.transform);
        var platform = root.AddComponent<Platform>();
        platform.level = create("Level", root.transform).AddComponent<Level>();
        platform.level.shapes = shapes;
        platform.levelHolder = platform.level.transform;
        platform.gate = create("Gate", root.transform, 0, 0, 3.5f);
        platform.balls = create("Balls", root.transform, 0, 0.5f, -1.8f);
        platform.balls.AddComponent<Rotate>();
        platform.door = create("Door", root.transform, 0, 0, 3.6f);
        platform.road = create("Road", root.transform, 0, 0, -3f);
        platform.frontBlock = create("FrontBlock", root.transform, 0, 0, 3.4f);
        platform.backBlock = create("BackBlock", root.transform, 0, 0, -1.8f);
        // The markers lie along z: Top at 3.3 and Bot at -1.7 flank Center at 0.8, with Left and
        // Right 2 to either side of Center.
        platform.center = create("Center", root.transform, 0, 0, 0.8f).transform;
        platform.left = create("Left", root.transform, -2, 0, 0.8f).transform;
        platform.right = create("Right", root.transform, 2, 0, 0.8f).transform;
        platform.top = create("Top", root.transform, 0, 0, 3.3f).transform;
        platform.bot = create("Bot", root.transform, 0, 0, -1.7f).transform;
        _platform = root;

        _splash = create("Splash", _assets.transform);
        _splash.AddComponent<Drop>();
        _splash.AddComponent<ParticleSystem>();
    }

    /// <summary>
    /// Runs inside the scene load while awaking is held back, so every field set here is in place
    /// before any Awake runs, whatever the order of creation.
    /// </summary>
    static void build()
    {
        new GameObject("GameData").AddComponent<GameData>();
        var theme = new GameObject("Theme").AddComponent<ThemeController>();
        theme.objectMaterials = _materials;
        theme.water = _water;
        new GameObject("ColorManager").AddComponent<ColorManager>();
        new GameObject("Moves").AddComponent<Moves>();
        new GameObject("FPS").AddComponent<FPSController>();
        var development = new GameObject("Development");
        development.AddComponent<DevelopmentHelper>().fps = development.AddComponent<Text>();

        var game = new GameObject("GameController").AddComponent<GameController>();
        game.platformPrefab = _platform;
        game.splashPrefab = _splash;
        game.levelPrefabs = new GameObject[0];
        game.platformHolder = new GameObject("Platforms").transform;
        game.confetti = new GameObject("Confetti").AddComponent<ParticleSystem>();
        // With this scale the detector's box spans x from -25 to 25, y from -3.5 to -2.5 and z
        // from -50 to 250, so a brick dropping below the platforms anywhere in that span enters
        // it.
        var detector = create("Detector", null, 0, -3, 100);
        detector.transform.localScale = new Vector3(50, 1, 300);
        // Triggers pair only with non-trigger colliders that carry a Rigidbody, which the brick
        // prefabs do.
        detector.AddComponent<BoxCollider>().isTrigger = true;
        game.detector = detector.AddComponent<ObjectDetector>();

        var hole = new GameObject("Hole");
        var player = hole.AddComponent<PlayerController>();
        player.hole = hole.transform;
        player.right = create("Right", hole.transform, 0.4f).transform;
        var field = create("GravityField", hole.transform);
        // The field's box is 0.8 by 1 by 0.8, centred on the hole.
        field.transform.localScale = new Vector3(0.8f, 1, 0.8f);
        field.AddComponent<BoxCollider>().isTrigger = true;
        player.gravityDetector = field.AddComponent<ObjectDetector>();
        field.AddComponent<GravityField>();

        var drone = new GameObject("Drone").AddComponent<Drone>();
        drone.flyby = new AnimationCurve();
        drone.camera = create("Camera", drone.transform, 0, 2.9f, -2.3f);
        // The camera sits 2.9 up and 2.3 back from the drone, pitched 50 degrees about x.
        drone.camera.transform.localRotation = Quaternion.Euler(50, 0, 0);
        drone.camera.AddComponent<Camera>();
        create("Light", drone.camera.transform);
        new GameObject("AnimationController").AddComponent<AnimationController>();

        // This handler and onNextLevel both store the level for look; index counts from 0, so it
        // is printed plus one.
        game.onNewGame += level =>
        {
            _current = level;
            say("new game: level " + GameConfig.LevelToOpen + ", platform " + (level.index + 1) + " of " + GameController.count);
        };
        game.onGameStarted += () => say("game started");
        game.onObjectFallen += obj => say("brick fallen: " + obj.GetComponent<Brick>().type.ToString().ToLower());
        game.onNextLevel += level =>
        {
            _current = level;
            say("next platform: " + (level.index + 1) + " of " + GameController.count);
        };
        game.onGameWin += () => say("GAME WON: level " + GameConfig.LevelToOpen + " saved, confetti " + (game.confetti.isPlaying ? "on" : "off"));
        game.onGameOver += () => say("GAME OVER: a save brick fell, input off, camera shakes");
    }

    static void say(string text)
    {
        Console.WriteLine("* " + text);
    }

    /// <summary>The platform, the hole, and the bricks left on it.</summary>
    public static void look()
    {
        // Needs a new game or next platform event first, since _current starts as null.
        say("platform " + (_current.index + 1) + " of " + GameController.count + ", hole at " + PlayerController.Instance.hole.position);
        foreach (var brick in _current.killBricks) say("  kill brick at " + brick.transform.position);
        // The filter drops save bricks destroyed since they were listed, because a destroyed
        // object compares equal to null.
        foreach (var brick in _current.saveBricks.Where(b => b != null)) say("  save brick at " + brick.transform.position);
    }
}
