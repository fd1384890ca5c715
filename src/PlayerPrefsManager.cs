/*
 * Persists level progress and a level-order string in PlayerPrefs, with defaults of level 0 and a
 * built-in order string when nothing has been saved.
 */
using UnityEngine;

public static class PlayerPrefsManager
{
    const string level_key = "level";
    const string level_order_key = "level_order";

    public static int GetLevel()
    {
        return PlayerPrefs.GetInt(level_key, 0);
    }
    public static void SetLevel(int level)
    {
        PlayerPrefs.SetInt(level_key, level);
    }
    public static void OnLevelEnd(int level)
    {
        // Keeps the highest level reached: if 5 is stored, ending level 3 leaves 5, while ending
        // level 7 stores 7.
        SetLevel(Mathf.Max(GetLevel(), level));
    }

    public static string GetLevelOrder()
    {
        return PlayerPrefs.GetString(level_order_key, "1|2,3|4,5|6,7|8,9|10,11|12,13|14,15|16,17|18,19|20,21|22,23|24,25|26,27|28,29|30,31|32,33|34,35|36,37|38,39|40");
    }
    public static void SetLevelOrder(string order)
    {
        // Replaces the stored order; GetLevelOrder returns the built-in default only while no
        // value has been saved.
        PlayerPrefs.SetString(level_order_key, order);
    }
}
