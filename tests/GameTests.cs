/*
 * Drives the whole game end to end. Each test starts through newGame, which points saved progress
 * and remote config at new temporary files, then either loads the Game scene or restarts the
 * controller that an earlier test left running, so the GameController and PlayerController
 * singletons are shared from test to test. Helpers then steer the hole, either with simulated
 * touches or by placing it under a brick, and advance frames with Host.Run before each assertion.
 * Outcomes are read from the controller's events, the Level components' brick lists, transforms
 * and saved prefs.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Firebase.RemoteConfig;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>What the game does, each through the example's scene builder and the engine stand-in's frames.</summary>
public class GameTests
{
    /// <summary>
    /// Looked up on every use rather than stored, so after a restart or continue a test reads
    /// whichever controller and hole are current.
    /// </summary>
    static GameController game { get { return GameController.instance; } }
    static Transform hole { get { return PlayerController.Instance.hole; } }

    /// <summary>
    /// Each entry of game.levels carries a Level component, and index 0 is the platform the hole
    /// starts on.
    /// </summary>
    static Level platform(int index)
    {
        return game.levels[index].GetComponent<Level>();
    }

    /// <summary>Fresh progress and these remote config lines, then a new game from the first platform.</summary>
    static void newGame(string remoteConfig = "")
    {
        // A new prefs file per game means no saved level or flags carry over from earlier tests.
        // The remote config file is named after it and written before the load or restart, so it
        // holds exactly the given lines, or nothing by default.
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        FirebaseRemoteConfig.FilePath = PlayerPrefs.FilePath + ".config";
        File.WriteAllText(FirebaseRemoteConfig.FilePath, remoteConfig);
        Input.Release();
        GameScene.Register();
        // game is null only until some test has loaded the scene; after that the running
        // controller is restarted instead of loading a second copy.
        if (game is null) SceneManager.LoadScene("Game");
        else game.restartGame();
        // A tenth of a second of frames lets start-up work finish before any assertion.
        Host.Run(0.1f);
    }

    static void swallow(Brick brick)
    {
        var position = brick.transform.position;
        // Keeps the hole's own height and moves it only to the brick's x and z, then gives the
        // brick 1.5 s of frames to fall.
        hole.position = new Vector3(position.x, hole.position.y, position.z);
        Host.Run(1.5f);
    }

    static void clearPlatform(int index)
    {
        // ToArray copies the list first, because a swallowed kill brick is removed from killBricks
        // (the fallen-brick test sees the count drop from 3 to 2), which would change the live
        // list under the loop; the extra 3 s cover what follows the last brick.
        foreach (var brick in platform(index).killBricks.ToArray()) swallow(brick);
        Host.Run(3);
    }

    static void drag(float x, float y)
    {
        // The press and the move each get a frame of their own, so the game sees a touch begin and
        // then move; the release gets no frame here.
        Input.Press(540, 960);
        Host.Frame();
        Input.Move(x, y);
        Host.Frame();
        Input.Release();
    }

    /// <summary>
    /// Two platforms, three kill bricks on each and one save brick on the first; the hole starts at
    /// a fixed z offset from platform 0, and the bricks use the theme's own material instances,
    /// checked with Assert.Same.
    /// </summary>
    [Fact]
    public void NewGameBuildsThePlatformsAndPlacesHoleAndCamera()
    {
        newGame();
        Assert.Equal(2, GameController.count);
        Assert.Equal(14.174f, platform(1).transform.parent.position.z, 3);
        Assert.Equal(3, platform(0).killBricks.Count);
        Assert.Single(platform(0).saveBricks);
        Assert.Equal(3, platform(1).killBricks.Count);
        Assert.Equal(platform(0).transform.position.z - 0.84144384f, hole.position.z, 3);
        Assert.Equal(2.9f, Camera.main.transform.position.y, 3);
        var kill = platform(0).killBricks[0].GetComponent<Renderer>().material;
        Assert.Same(ThemeController.Instance.GetMaterial(ObjectColor.KillColor), kill);
        Assert.Same(ThemeController.Instance.GetMaterial(ObjectColor.SaveColor), platform(0).saveBricks[0].GetComponent<Renderer>().material);
    }

    [Fact]
    public void LevelDataReadsDotDecimalsUnderACommaLocale()
    {
        // A copy of the invariant culture with comma decimals and dot grouping, under which level
        // text such as 0.5 would read wrongly if parsed with the current culture. The finally
        // restores the culture even when newGame throws, so later tests run under the original
        // one.
        var culture = (CultureInfo) CultureInfo.InvariantCulture.Clone();
        culture.NumberFormat.NumberDecimalSeparator = ",";
        culture.NumberFormat.NumberGroupSeparator = ".";
        var original = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = culture;
        try { newGame(); } finally { CultureInfo.CurrentCulture = original; }
        Assert.Equal(0.5f, platform(0).killBricks[0].transform.localPosition.z, 3);
        Assert.Equal(0.4f, platform(0).killBricks[0].transform.localScale.x, 3);
    }

    /// <summary>
    /// A brick named "save brick" gets layer 10 and SaveColor, one named "kill brick" layer 9 and
    /// KillColor.
    /// </summary>
    [Fact]
    public void BrickNameDecidesSaveOrKill()
    {
        newGame();
        foreach (var side in new[] { "save", "kill" })
        {
            var brick = new GameObject(side + " brick");
            brick.AddComponent<MeshRenderer>();
            brick.AddComponent<ThemedObject>();
            brick.AddComponent<Brick>();
            Assert.Equal(side == "save" ? 10 : 9, brick.layer);
            Assert.Equal(side == "save" ? ObjectColor.SaveColor : ObjectColor.KillColor, brick.GetComponent<ThemedObject>().color);
        }
    }

    [Fact]
    public void CalculateBottomLiftsTheLevelByTheChosenSaveBrick()
    {
        newGame();
        var level = platform(0);
        var y = level.transform.position.y;
        level.calculateBottom();
        Assert.Equal(y + 0.2f, level.transform.position.y, 3);
        // The copy sits one unit above the original save brick, so when calculateBottom picks it
        // the level ends 1 lower than after the first call, plus half the copy's world x scale.
        var higher = UnityEngine.Object.Instantiate(level.saveBricks[0].gameObject, level.transform);
        higher.layer = 10;
        higher.transform.localPosition += Vector3.up;
        level.calculateBottom();
        Assert.Equal(y + 0.2f - 1 + higher.transform.lossyScale.x * 0.5f, level.transform.position.y, 3);
    }

    [Fact]
    public void DragStartsTheGameMovesTheHoleAndKeepsItInsideTheLimits()
    {
        newGame();
        int started = 0;
        game.onGameStarted += () => started++;
        var start = hole.position;
        drag(300, 960);
        Assert.Equal(1, started);
        Assert.Equal(start.x - 240 * 0.8f / 1920 * 4.865f, hole.position.x, 2);
        // Overshooting drags, far left and far down the screen, pin the hole at the platform's
        // limits: x at center minus horizontalLimit, z at center plus verticalLimit. started stays
        // 1, as only the first drag starts the game.
        drag(-5000, 960);
        drag(540, 9000);
        Assert.Equal(1, started);
        var level = platform(0).platform;
        Assert.Equal(level.center.position.x - level.horizontalLimit, hole.position.x, 3);
        Assert.Equal(level.center.position.z + level.verticalLimit, hole.position.z, 3);
    }

    [Fact]
    public void SwallowedKillBrickFallsIsRemovedAndSplashes()
    {
        // The splash is seen only through its console line, so Console.Out is captured around the
        // swallow and put back straight after.
        newGame("splash_anim=1");
        var brick = platform(0).killBricks[0];
        GameObject fallen = null;
        game.onObjectFallen += obj => fallen = obj;
        var output = new StringWriter();
        var original = Console.Out;
        Console.SetOut(output);
        swallow(brick);
        Console.SetOut(original);
        Assert.Same(brick.gameObject, fallen);
        // Compared with == rather than Assert.Null: the brick reference stays set after removal,
        // and only Unity-style object equality reports it gone.
        Assert.True(brick == null);
        Assert.Equal(2, platform(0).killBricks.Count);
        Assert.Contains("Splash(Clone) plays at", output.ToString());
    }

    [Fact]
    public void LastKillBrickSendsTheHoleAndCameraToTheNextPlatform()
    {
        newGame();
        Level next = null;
        game.onNextLevel += level => next = level;
        // Clearing platform 0 moves the hole to the same offset from platform 1 and the camera to
        // 14.174 - 2.3 in z, and lowers platform 0's gate to local y -1. Input stays on, as a
        // later leftward drag still moves the hole.
        clearPlatform(0);
        Assert.Same(platform(1), next);
        Assert.Equal(platform(1).transform.position.z - 0.84144384f, hole.position.z, 2);
        Assert.Equal(14.174f - 2.3f, Camera.main.transform.position.z, 2);
        Assert.Equal(-1f, platform(0).platform.gate.transform.localPosition.y, 3);
        var arrived = hole.position;
        drag(300, 960);
        Assert.True(hole.position.x < arrived.x);
    }

    [Fact]
    public void LastPlatformClearedWinsSavesTheLevelAndPlaysConfetti()
    {
        newGame();
        int won = 0;
        game.onGameWin += () => won++;
        // Clearing both platforms raises onGameWin once, saves level 1 and leaves the confetti
        // playing.
        clearPlatform(0);
        clearPlatform(1);
        Assert.Equal(1, won);
        Assert.Equal(1, PlayerPrefsManager.GetLevel());
        Assert.True(game.confetti.isPlaying);
    }

    [Fact]
    public void FallenSaveBrickEndsTheGameAndTurnsInputOff()
    {
        newGame();
        int over = 0;
        game.onGameOver += () => over++;
        // Swallowing the save brick raises onGameOver once and leaves the camera with no children;
        // a drag afterwards leaves the hole's x unchanged.
        swallow(platform(0).saveBricks[0]);
        Assert.Equal(1, over);
        Assert.Equal(0, Camera.main.transform.childCount);
        var stopped = hole.position;
        drag(300, 960);
        Assert.Equal(stopped.x, hole.position.x);
    }

    [Fact]
    public void ContinueReloadsAtTheSamePlatformAndRestartAtTheFirst()
    {
        newGame();
        clearPlatform(0);
        // Continue after clearing platform 0 starts again at platform 1 with its balls null, while
        // restart sends the hole back to platform 0. Each call gets 0.1 s of frames before the
        // checks.
        game.continueGame();
        Host.Run(0.1f);
        Assert.Equal(platform(1).transform.position.z - 0.84144384f, hole.position.z, 3);
        Assert.True(platform(1).platform.balls == null);
        game.restartGame();
        Host.Run(0.1f);
        Assert.Equal(platform(0).transform.position.z - 0.84144384f, hole.position.z, 3);
    }

    [Fact]
    public void ThemeComesFromRemoteConfigOnTheLoadAfterAWin()
    {
        // Remote config picks set 2, set 2 names theme 07, and theme 07 lists five colours. After
        // the win and a continue, the kill material takes the second colour, the save material the
        // first and the water the fifth.
        newGame("chosen_theme_set=2\ntheme_set_2=07\ntheme_07=#000000,#ff0000,#00ff00,#0000ff,#ffffff");
        clearPlatform(0);
        clearPlatform(1);
        game.continueGame();
        Host.Run(0.1f);
        Assert.Equal(new Color(1, 0, 0, 1), ThemeController.Instance.GetMaterial(ObjectColor.KillColor).color);
        Assert.Equal(new Color(0, 0, 0, 1), ThemeController.Instance.GetMaterial(ObjectColor.SaveColor).color);
        Assert.Equal(new Color(1, 1, 1, 1), ThemeController.Instance.water.color);
    }
}
