/*
 * Follows GameController's level changes and passes each new Level on through onNewLevel, after
 * opening the gate of the previous level's platform.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour
{
    public static AnimationController Instance;
    void Start()
    {
        GameController.instance.onNewGame += handleNewGame;
        GameController.instance.onNextLevel += handleNewGame;

    }

    private Level _level;

    #region AWAKE
    public SendLevel onNewLevel;
    public SendLevel onNextLevel;
    private void Awake()
    {
        Instance = this;
    }

    #endregion

    /// <summary>
    /// Subscribed to both onNewGame and onNextLevel, so it runs for every level. The first call has
    /// no previous level, so it opens no gate.
    /// </summary>
    private void handleNewGame(Level level)
    {
        if (_level != null)
        {
            _level.platform.openGate();
        }

        _level = level;
        if (onNewLevel != null) onNewLevel(level);
    }

}
