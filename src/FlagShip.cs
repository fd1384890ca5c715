/*
 * Stores one-shot boolean flags in PlayerPrefs under prefixed keys. A flag reads false until it is
 * set, and nothing here clears it.
 */
using UnityEngine;

public static class FlagShip
{
    private static string keyPrefix = "one_shot";

    public static bool GetFlag(string key)
    {
        key = keyPrefix + key;
        return PlayerPrefs.GetInt(key, 0) == 1;
    }
    public static bool GetFlag(int key)
    {
        // Uses the number's text, so the int 5 and the string "5" share the same flag.
        return GetFlag(key.ToString());
    }

    public static void SetFlag(string key)
    {
        key = keyPrefix + key;
        PlayerPrefs.SetInt(key, 1);
    }
    public static void SetFlag(int key)
    {
        SetFlag(key.ToString());
    }
}
