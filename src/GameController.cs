/*
 * Builds every level of a session as a row of platforms, then steps through them one at a time.
 * Start reads a comma-separated list of level names from GameData, builds one platform and Level
 * per name, and enables the first. Each levelWin advances the static GameIndex and enables the
 * next level. Listeners hear about the first level of a scene through onNewGame and about later
 * ones through onNextLevel. Because GameIndex is static, it survives the scene reload in
 * continueGame, while restartGame sets it back to 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using UnityEngine;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;

public partial class GameController : MonoBehaviour
{
    #region Init

    public static GameController instance;

    public static int count = 0;
    public System.Action onGameStarted;
    public System.Action onGameWin;
    public System.Action onGameOver;
    public SendLevel onNewGame;

    public SendLevel onNextLevel;
    //bricks
    public SendGameObject onObjectFallen;

    public ParticleSystem confetti;

    //PREFABS
    public GameObject splashPrefab;
    public GameObject platformPrefab;
    public GameObject[] levelPrefabs;
    const float LevelGap = 14.174f;

    public Transform platformHolder;

    public ObjectDetector detector;

    public GameObject[] levels;

    private static int GameIndex = 0;

    private static float lastParticle;

    private string _levelString;

    private string[] levelNames;

    private Level _level;

    private Dictionary<string, GameObject> _levelData;

    private void Awake()
    {
        instance = this;
        System.GC.Collect();
        // With vSyncCount at 0, Unity applies targetFrameRate, so the frame rate is capped at 60
        // instead of following the display refresh.
        Application.targetFrameRate = 60;
        QualitySettings.vSyncCount = 0;
        Input.multiTouchEnabled = false;
        _levelData = new Dictionary<string, GameObject>();
        _newGame = true;
        _pool = new Pool(splashPrefab);
        _pool.template = splashPrefab;
        _pool.max = 20;
    }

    void Start()
    {
        _levelString = GameData.instance.getLevelData(GameConfig.LevelToOpen);
        foreach (var level in levelPrefabs)
        {
            // Dictionary.Add throws if two prefabs share a name.
            _levelData.Add(level.name, level);
        }

        buildLevels();
        startLevel();
        detector.onObjectTriggerEnter += objectFallen;
        string splash = FirebaseManager.GetValue("splash_anim");
        _splash = splash == "1";
    }
    #endregion

    private Pool _pool;

    private bool _newGame;
 
    public void startLevel()
    {
        _level = levels[GameIndex].GetComponent<Level>();
        // Only the first level a scene starts has its platform's balls destroyed. _newGame is
        // cleared in sendGameSignal.
        if (_newGame)
        {
            Destroy(_level.platform.balls);
        }

        Moves.instance.executeWithDelay(sendGameSignal);
        _level.index = GameIndex;
        _level.enableLevel();
    }

    private void sendGameSignal()
    {
        if (_newGame)
        {
            if (onNewGame != null) onNewGame(_level);
        }
        else
        {
            if (onNextLevel != null) onNextLevel(_level);
        }

        _newGame = false;
    }

    public void startGame()
    {
        if (onGameStarted != null) onGameStarted();
    }

    private bool _splash;


    private void gameOver()
    {
        // Clearing the detector handler stops further fall events from reaching objectFallen once
        // the game is over.
        detector.onObjectTriggerEnter = null;
        if (onGameOver != null) onGameOver();
        
    }

    #region WIN
    
    public void levelWin()
    {
        // For a level list "1-1,1-2", winning the first level logs "level_1-1_completed".
        FirebaseManager.LogEvent("level_"+ levelNames[GameIndex] + "_completed", "", "0");
        GameIndex += 1;
        Moves.instance.executeWithDelay(startLevel);
    }

    private void gameWin()
    {
        Debug.Log("game win");
        // The saved level advances and GameIndex returns to 0, so the next scene load builds the
        // following level list from its first entry.
        GameConfig.LevelToOpen += 1;
        PlayerPrefsManager.OnLevelEnd(GameConfig.LevelToOpen);
        GameIndex = 0;
        confetti.Play();
        if (onGameWin != null) onGameWin();
    }

    #endregion

    public void continueGame()
    {
        SceneManager.LoadScene("Game");
    }

    public void restartGame()
    {
        GameIndex = 0;
        SceneManager.LoadScene("Game");
    }

    #region BUILD

    private void buildLevels()
    {
        levelNames = _levelString.Split(new char[] {','});

        int iteration = 0;
        count = 0;
        levels = new GameObject[levelNames.Length];
        foreach (var level in levelNames)
        {
            var csv = Resources.Load<TextAsset>("Levels/" + level);
            // A name with no matching TextAsset under Resources/Levels falls back to level "1-1".
            if (csv == null)
            {
                csv = Resources.Load<TextAsset>("Levels/1-1");
            }
            var platformObject = Instantiate(platformPrefab, platformHolder);
            platformObject.ResetTransform();
    
            // Platforms are spaced LevelGap apart along local Z. For example, the third name
            // (iteration 2) lands 28.348 units forward.
            platformObject.transform.localPosition += Vector3.forward * iteration * LevelGap;
            var platform = platformObject.GetComponent<Platform>();
            platform.level.GenerateLevelWithCSV(csv.text);
            platform.level.platform = platform;
            if (iteration==0)platform.setStart();
            // When the list has a single name, that one platform gets both setStart and setEnd.
            if (iteration+1 == levelNames.Length)platform.setEnd();
            levels[iteration] =platform.level.gameObject;
            iteration++;
            count++;
        }
    }

    #endregion
    
}
