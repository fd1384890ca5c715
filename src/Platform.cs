/*
 * Holds one level's stage: its gate, door, balls, road and end blocks. Its marker transforms give
 * the area the hole may move in.
 */
using UnityEngine;

public class Platform : MonoBehaviour
{
    public float horizontalLimit;
    public float verticalLimit;
    public GameObject gate;

    public Transform levelHolder;

    public Level level;

    public GameObject balls;
    public GameObject door;
    public GameObject road;
    
    public GameObject frontBlock;
    public GameObject backBlock;
    
    public Transform left;
    public Transform right;
    public Transform top;
    public Transform bot;
    public Transform center;

    public void openGate()
    {
        var move = new Move(gate);
        move.animTime = 1;
        move.moveType = MoveType.LOCAL;
        // The gate slides one unit down from its local position, with an animTime of 1.
        move.obj.endLocalPosition += Vector3.down;
        move.run();
    }

    public void calculateLimits()
    {
        // The limits are the X distance from the centre to the right marker and the Z distance
        // from the centre to the top marker. For example, a right marker 3 to the side with
        // playerRange 0.5 leaves a horizontalLimit of 2.5.
        var limit = right.position - center.position;
        horizontalLimit = limit.x;
        limit = top.position - center.position;
        verticalLimit = limit.z;
    }
    
    public void calculateLimits(float playerRange)
    {
        calculateLimits();
        horizontalLimit -= playerRange;
        verticalLimit -= playerRange;
    }

    public void setEnd()
    {
        Destroy(door);
        frontBlock.SetActive(true);
        backBlock.SetActive(false);
    }

    public void setStart()
    {
        Destroy(balls);
        Destroy(road);
        frontBlock.SetActive(false);
        backBlock.SetActive(true);
    }
}
