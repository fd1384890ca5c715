using System;
using System.IO;
using com.adjust.sdk;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The parts that the game rests on, through the engine stand-in's frames.</summary>
public class PartsTests
{
    /// <summary>
    /// Captures whatever the action prints. The finally puts the previous writer back even if the
    /// action throws, so later tests still print normally.
    /// </summary>
    static string console(Action action)
    {
        var output = new StringWriter();
        var original = Console.Out;
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(original);
        }

        return output.ToString();
    }

    static void freshPrefs()
    {
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
    }

    static GameObject withMoves()
    {
        // Creates the Moves object that Moves.instance and the timed calls go through, and returns
        // a separate object for a Move to act on.
        new GameObject("Moves").AddComponent<Moves>();
        return new GameObject("Moved");
    }

    [Fact]
    public void MoveArrivesOverFramesThenCallsBackAndStopHaltsIt()
    {
        var cube = withMoves();
        var move = new Move(cube) {animTime = 0.5f, moveType = MoveType.WORLD};
        move.obj.endPosition = new Vector3(1, 0, 0);
        int calls = 0;
        move.callback += () => calls++;
        move.run();
        // A quarter second into a 0.5 s move, x is about half way and the callback has not run.
        // After another 0.5 s, 0.75 s in all, x is exactly 1 and the callback has run once.
        Host.Run(0.25f);
        Assert.InRange(cube.transform.position.x, 0.4f, 0.6f);
        Assert.Equal(0, calls);
        Host.Run(0.5f);
        Assert.Equal(1f, cube.transform.position.x, 3);
        Assert.Equal(1, calls);

        // Default moveType with a local target; the cube has no parent, so local and world
        // positions match. Stopped half way through a 1 s move, x stays near 0.5 through another
        // full second.
        var back = new Move(cube) {animTime = 1};
        back.obj.endLocalPosition = Vector3.zero;
        back.run();
        Host.Run(0.5f);
        back.stop();
        Host.Run(1);
        Assert.InRange(cube.transform.localPosition.x, 0.4f, 0.6f);
    }

    [Fact]
    public void ExecuteWithDelayWaitsItsDelay()
    {
        withMoves();
        int calls = 0;
        // With no delay the action waits for one frame. The second waits 1 s: it has not run 0.9 s
        // after that frame but has by 1.1 s, giving 1 + 10 = 11.
        Moves.instance.executeWithDelay(() => calls++);
        Moves.instance.executeWithDelay(() => calls += 10, 1);
        Assert.Equal(0, calls);
        Host.Frame();
        Assert.Equal(1, calls);
        Host.Run(0.9f);
        Assert.Equal(1, calls);
        Host.Run(0.2f);
        Assert.Equal(11, calls);
    }

    [Fact]
    public void PoolHandsOutAtMostMaxAndReusesRefreshed()
    {
        var template = new GameObject("Splash");
        template.AddComponent<Drop>();
        // With max 2 the third get returns null; after refresh the first object is handed out
        // again instead of a new one.
        var pool = new Pool(template) {max = 2};
        var first = pool.get();
        Assert.NotNull(pool.get());
        Assert.Null(pool.get());
        first.refresh();
        Assert.Same(first, pool.get());
    }

    [Fact]
    public void GameDataPicksAndWrapsTheLevelList()
    {
        freshPrefs();
        // Entries are split on '|': index 0 gives the second entry, a,b, index 4 the third, c, and
        // a negative index the fixed 1-1. LevelToOpen follows the saved level, 4.
        PlayerPrefsManager.SetLevelOrder("0|a,b|c|d");
        PlayerPrefsManager.SetLevel(4);
        var data = new GameObject("GameData").AddComponent<GameData>();
        Assert.Equal(4, GameConfig.LevelToOpen);
        Assert.Equal("a,b", data.getLevelData(0));
        Assert.Equal("c", data.getLevelData(4));
        Assert.Equal("1-1", data.getLevelData(-1));
    }

    [Fact]
    public void ThemeTakesFiveColoursOrFallsBack()
    {
        // Colour order by these asserts: save first, kill second, water fifth; door copies kill
        // and hole copies dark. Two colours are too few, and kill falls back to #ff1c7d.
        var theme = new Theme("#000000,#ff0000,#00ff00,#0000ff,#ffffff");
        Assert.Equal(0f, theme.saveColor.r);
        Assert.Equal(1f, theme.killColor.r);
        Assert.Equal(theme.killColor, theme.doorColor);
        Assert.Equal(theme.darkColor, theme.holeColor);
        Assert.Equal(1f, theme.waterColor.b);
        Assert.Equal(ColorManager.Color("#ff1c7d"), new Theme("#000000,#ff0000").killColor);
    }

    [Fact]
    public void ColorManagerParsesSixAndEightDigits()
    {
        // The # is optional, and an eighth pair of digits is alpha: 80 hex is 128, so 128/255.
        Assert.Equal(new Color(1, 0, 0, 1), ColorManager.Color("#FF0000"));
        Assert.Equal(128 / 255f, ColorManager.Color("00FF0080").a);
    }

    [Fact]
    public void ColorManagerFadesAndColorLerpEndsOnItsColourThenCallsBack()
    {
        var obj = new GameObject("UI");
        var colors = obj.AddComponent<ColorManager>();
        var canvas = obj.AddComponent<CanvasGroup>();
        int calls = 0;
        var lerp = new ColorLerp(obj.AddComponent<UnityEngine.UI.Text>()) {end = new Color(1, 0, 0, 1), animTime = 0.5f};
        lerp.callBack += () => calls++;
        lerp.run();
        // The lerp and the fade run on the same frames. After 0.95 s in all the canvas has faded
        // fully to 0, and the 0.5 s lerp has ended exactly on red with its callback run once.
        colors.fadeCanvas(canvas, 0, 0.5f, 0.2f);
        Host.Run(0.45f);
        Assert.InRange(canvas.alpha, 0.4f, 0.6f);
        Host.Run(0.5f);
        Assert.Equal(0, canvas.alpha);
        Assert.Equal(new Color(1, 0, 0, 1), lerp.txt.color);
        Assert.Equal(1, calls);
    }

    [Fact]
    public void ExtensionMethodsConvertOrSayWhy()
    {
        // Empty text gives 0, and a colour name such as blue works as well as hex; bad digits or
        // an unknown colour name throw ArgumentException. TrimSplit trims each piece and keeps the
        // empty one between two commas.
        Assert.Equal(12, "12".ToInt());
        Assert.Equal(0, "".ToInt());
        Assert.Equal(7, '7'.ToInt());
        Assert.Equal(1.5f, "1.5".ToFloat());
        Assert.Equal(new Color(1, 0, 0, 1), "ff0000".ToColor());
        Assert.Equal(new Color(0, 0, 1, 1), "blue".ToColor());
        Assert.Throws<ArgumentException>(() => "x1".ToInt("level"));
        Assert.Throws<ArgumentException>(() => 'x'.ToInt());
        Assert.Throws<ArgumentException>(() => "nocolour".ToColor());
        Assert.Equal(1024, 2.ToPowerOf(10));
        Assert.Equal(new[] {"a", "", "b"}, " a , ,b ".TrimSplit(','));
    }

    [Fact]
    public void OnLevelEndNeverLowersTheLevel()
    {
        freshPrefs();
        // A later end at a lower level leaves the saved 5 in place.
        PlayerPrefsManager.OnLevelEnd(5);
        PlayerPrefsManager.OnLevelEnd(3);
        Assert.Equal(5, PlayerPrefsManager.GetLevel());
    }

    [Fact]
    public void FlagShipSetsAFlagForIntAndStringKeys()
    {
        freshPrefs();
        // The int key 5 and the string "5" reach the same flag.
        Assert.False(FlagShip.GetFlag(5));
        FlagShip.SetFlag(5);
        Assert.True(FlagShip.GetFlag("5"));
    }

    [Fact]
    public void AdjustManagerTracksOnlyKnownTokens()
    {
        // Adjust.tracked is static, so it is cleared first. Only lvl12 maps to a token; banner and
        // interstitial-click add nothing.
        Adjust.tracked.Clear();
        AdjustManager.LogEvent("lvl12");
        AdjustManager.LogEvent("banner");
        AdjustManager.LogEvent("interstitial-click");
        Assert.Equal(new[] {"YOUR_ADJUST_EVENT_TOKEN"}, Adjust.tracked);
    }

    [Fact]
    public void HapticWaitsForItsCooldown()
    {
        // Two calls in one frame print one vibrate, and a third 0.1 s later prints another, so two
        // in all. The Run before it gives any earlier vibration the same 0.1 s.
        Host.Run(0.1f);
        var output = console(() =>
        {
            Haptic.Vibrate(HapticTypes.Success);
            Haptic.Vibrate(HapticTypes.Success);
            Host.Run(0.1f);
            Haptic.Vibrate(HapticTypes.Success);
        });
        Assert.Equal(2, output.Split("vibrate").Length - 1);
    }

    [Fact]
    public void GetRandomSkipsTheExcludedValue()
    {
        // From [0, 2) with 0 excluded only 1 is left, checked 50 times. When the excluded 0 is the
        // only value in [0, 1), 0 is returned anyway.
        for (int i = 0; i < 50; i++) Assert.Equal(1, ArrayExtentions.GetRandom(0, 2, 0));
        Assert.Equal(0, ArrayExtentions.GetRandom(0, 1, 0));
    }
}
