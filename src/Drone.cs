/*
 * Positions the game camera over the current level. A new game snaps it there at once, and each
 * next level flies it there after a delay through Moves. Game over detaches the camera's first
 * child and shakes the camera briefly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Drone : MonoBehaviour
{
    public static Drone instance;
    public AnimationCurve flyby;
    public GameObject camera;
    private Level _level;

    /// <summary>
    /// The camera sits 2.9 units above and 2.3 units behind the parent of the level's transform.
    /// </summary>
    private static Vector3 FlyOffset = new Vector3(0, 2.9f, -2.3f);
    
    #region INIT
    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        GameController.instance.onNewGame += handleNewGame;
        GameController.instance.onNextLevel += handleNextLevel;
        GameController.instance.onGameOver += handleGameOver;
    }

    private void handleNewGame(Level level)
    {
        _level = level;
        camera.transform.position = _level.transform.parent.position + FlyOffset;
    }

    private void handleNextLevel(Level level)
    {
        _level = level;
        Moves.instance.executeWithDelay(flyToLevel, 1);
    }

    private void handleGameOver()
    {
        // Moving the first child to the camera's parent means it no longer follows the camera's
        // rotation during the shake.
        camera.transform.GetChild(0).SetParent(camera.transform.parent);
        StartCoroutine(shake());
    }

    #endregion

    private void flyToLevel()
    {
        Vector3 endPosition = _level.transform.parent.position + FlyOffset;
        Move move = new Move(camera);
        move.obj.endPosition = endPosition;
        move.animTime = Constants.flyTime;
        move.moveType = MoveType.WORLD;
        move.run();
    }

    #region GAMEOVER
    
    private IEnumerator shake()
    {
        float animTime = 0.5f;
        float t = 0;
        var start = camera.transform.localRotation;
        while (t <= animTime)
        {
            yield return null;
            t += Time.deltaTime;
            // The sine term goes through three full cycles over the 0.5 animTime, since
            // t/animTime*2π*3 reaches 6π at the end. The rotation is then set back to its starting
            // value.
            camera.transform.RotateAround(camera.transform.forward, Mathf .Sin( t/animTime * Mathf.PI * 2* 3) * 0.01f);
        }

        camera.transform.localRotation = start;
    }

    #endregion
}
