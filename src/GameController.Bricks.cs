using UnityEngine;

public partial class GameController
{
    /// <summary>
    /// A brick reached the detector below the platforms: a save brick ends the game, and the last kill
    /// brick of a platform wins it, or the whole game on the last platform.
    /// </summary>
    private void objectFallen(GameObject obj)
    {
        if (onObjectFallen != null) onObjectFallen(obj);
        if (_splash)
        {
            showSplash(obj.transform.position);
        }

        var brick = obj.GetComponent<Brick>();
        if (brick.type == ObjectType.Save)
        {
            gameOver();
            return;
        }

        _level.brickFallen(brick);
        if (_level.killBricks.Count == 0)
        {
            if (GameIndex + 1 < levels.Length)
            {
                levelWin();
            }
            else
            {
                gameWin();
            }
        }
    }

    private void showSplash(Vector3 position)
    {
        var drop = _pool.get();
        if (drop == null) return;
        drop.transform.position = position;
        drop.GetComponent<ParticleSystem>().Play();
        Moves.instance.executeWithDelay(drop.refresh, Constants.sleepTime);
    }
}
