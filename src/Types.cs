using UnityEngine;

public delegate void SendLevel(Level level);
public delegate void SendGameObject(GameObject obj);
public delegate void NoParameterDelegate();
public delegate float Ease(float t);

public enum ObjectType
{
    Save,
    Kill
}

/// <summary>
/// Indices into ThemeController.objectMaterials, in the order setMaterialColors fills them.
/// </summary>
public enum ObjectColor
{
    KillColor,
    SaveColor,
    DarkColor,
    LightColor,
    DoorColor,
    WaterColor,
    HoleColor
}

public enum MoveType
{
    LOCAL,
    WORLD
}

public static class GameConfig
{
    /// <summary>
    /// The progress level whose platform list is played; GameData loads it from PlayerPrefs.
    /// </summary>
    public static int LevelToOpen;
}
