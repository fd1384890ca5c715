/*
 * Holds the level order as one string of groups separated by '|'. The first group is kept apart,
 * and the rest form the lists that getLevelData cycles through.
 */
using System;
using UnityEngine;

public class GameData : MonoBehaviour
{
    public static GameData instance;

    private const string DataKey = "data-key";

    private static string DATA = "1-1,1-2,1-3|1-1|1-1|1-1|1-1|1-1";

    private static string FIRST;

    private static string[] levelLists;

    private void Awake()
    {
       
        // The stored order replaces the default string before buildData splits it. It must contain
        // at least one '|', or getLevelData has no lists to take the modulo over.
        DATA =  PlayerPrefsManager.GetLevelOrder();
        GameConfig.LevelToOpen = PlayerPrefsManager.GetLevel();
        instance = this;
        buildData();
    }

    private void buildData()
    {
        var levels = DATA.Split('|');
        FIRST = levels[0];
        levelLists = new string[levels.Length-1];
        for (int i = 1; i < levels.Length; i++)
        {
            levelLists[i - 1] = levels[i];
        }
    }

    public string getLevelData(int level)
    {
        if (level == -1) return "1-1";
        // A level of -1 returns "1-1"; other levels wrap. For example, with five lists, level 7
        // reads index 2.
        int index = level % levelLists.Length;

        return levelLists[index];
    }

    static void SetData(string data)
    {
        PlayerPrefs.SetString(DataKey, data);
    }

    static string GetData()
    {
        return PlayerPrefs.GetString(DataKey, "");
    }
}
