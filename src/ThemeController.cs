/*
 * Picks a colour theme and writes it into shared materials. Theme ids come from the remote value
 * "theme_set_" plus the chosen set, or from a built-in list if reading fails. A random id's colour
 * string is parsed into a Theme, whose colours are set on objectMaterials and water. A new theme
 * is picked at the first Start and again after a game win; other scene loads keep the current
 * colours.
 */
using UnityEngine;

public class ThemeController : MonoBehaviour
{
    public static ThemeController Instance;
    public System.Action onThemeChanged;

    public Material water;
    public Material[] objectMaterials;
    private Theme _theme;

    private static int ThemeIndex = -1;

    /// <summary>
    /// This flag is static so that the value set by handleGameWin survives the scene reload. The
    /// next Start then picks a new theme and clears the flag.
    /// </summary>
    private static bool _needRefresh = true;

    private string[] _themes;

    private void Awake()
    {
        if (Instance != null) Destroy(Instance.gameObject);
        Instance = this;
        ParseFirebaseColors();
        // The object persists across scenes; a scene that brings its own copy replaces the earlier
        // one.
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        if (_needRefresh)
        {
            randomTheme();
            _needRefresh = false;
        }

        GameController.instance.onGameWin += handleGameWin;
        GameController.instance.onNewGame += handleNewGame;
    }

    private void handleGameWin()
    {
        _needRefresh = true;
    }

    private void handleNewGame(Level level)
    {
    }

    private void ParseFirebaseColors()
    {
        try
        {
            string themeSet = FirebaseManager.GetValue("chosen_theme_set");
            // An exception from either lookup or from Split leaves the built-in ids "01" to "05".
            _themes = FirebaseManager.GetValue("theme_set_" + themeSet).Split(',');

        }
        catch
        {
            _themes = "01,02,03,04,05".Split(',');
        }

    }

    private void randomTheme()
    {
        ThemeIndex = ArrayExtentions.GetRandom(0, _themes.Length, ThemeIndex);
        var theme = _themes[ThemeIndex];
        string serializedColors;
        try
        {
            serializedColors = FirebaseManager.GetValue("theme_"+theme);
        }
        catch
        {
            serializedColors = "#ffffff,#ff1c7d,#ffc301,#fff310,#7cc8ff";
        }

        _theme = new Theme(serializedColors);
        setMaterialColors();
    }

    private void setMaterialColors()
    {
        // GetMaterial indexes this array by the ObjectColor value. The array therefore needs at
        // least seven entries, and entry i must be the material for value i.
        objectMaterials[0].color = _theme.killColor;
        objectMaterials[1].color = _theme.saveColor;
        objectMaterials[2].color = _theme.darkColor;
        objectMaterials[3].color = _theme.lightColor;
        objectMaterials[4].color = _theme.doorColor;
        objectMaterials[5].color = _theme.waterColor;
        objectMaterials[6].color = _theme.holeColor;

        water.color = _theme.waterColor;
    }

    private void changeTheme()
    {
        Debug.Log("change theme");
        randomTheme();
        if (onThemeChanged != null) onThemeChanged();
    }

    public Material GetMaterial(ObjectColor color)
    {
        return objectMaterials[(int) color];
    }
}

/// <summary>
/// Parsed from comma-separated colour codes: entry 0 is save, 1 kill, 2 dark, 3 light and 4 water.
/// Door reuses kill and hole reuses dark. With fewer than five entries the built-in string is used
/// instead, and extra entries are ignored.
/// </summary>
public class Theme
{
    //index 0-1
    public Color saveColor;
    public Color killColor;

    //index 2-3
    public Color darkColor;
    public Color lightColor;

    public Color doorColor;
    public Color waterColor;
    public Color holeColor;


    public Theme(string colors)
    {
        string[] colorCodes = colors.Split(',');
        if (colorCodes.Length < 5)
        {
            string DefaultColors = "#ffffff,#ff1c7d,#ffc301,#fff310,#7cc8ff";
            colorCodes = DefaultColors.Split(',');
        }
     killColor  =  ColorManager.Color(colorCodes[1]);
     saveColor  =  ColorManager.Color(colorCodes[0]);
     darkColor  =  ColorManager.Color(colorCodes[2]);
     lightColor =  ColorManager.Color(colorCodes[3]);
     doorColor  =  killColor;
     waterColor =  ColorManager.Color(colorCodes[4]);
     holeColor  =  darkColor;
    }
}
