/*
 * Turns text records into brick objects under this transform and sorts them into save bricks
 * (layer 10) and kill bricks (layer 9), keeping their counts. GenerateLevelWithCSV creates the
 * bricks and lifts the level by its lowest brick. enableLevel later activates the level and
 * rebuilds the lists from its current children. brickFallen removes fallen kill bricks, and
 * calculateBottom is a separate way to shift the level using its save bricks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class Level : MonoBehaviour
{
    public GameObject objectPrefab;
    public Transform bottom;

    //0cube ; 1sphere ; 2 capsule , 3platform
    //total size 5 * 5 * 5
    public GameObject[] shapes;

    private float _scale = 0.08f;

    private int[] _dimentions = new int[] {5, 5, 5};

    public int index;


    public Platform platform;


    /// <summary>
    /// These are set from the list sizes in collectBricks, so they reflect the bricks present when
    /// the level was last enabled and do not drop as bricks fall.
    /// </summary>
    public int totalSaves { get; private set; }
    public int totalKills { get; private set; }


    public List<Brick> saveBricks { get; private set; }
    public List<Brick> killBricks { get; private set; }

    private void Start()
    {
    }

    public void enableLevel()
    {
        gameObject.SetActive(true);
        // Collecting after SetActive(true) matters, because GetComponentsInChildren skips inactive
        // objects by default.
        collectBricks();
    }


    private void collectBricks()
    {
        var bricks = GetComponentsInChildren<Brick>();
        saveBricks = new List<Brick>();
        killBricks = new List<Brick>();
        foreach (var brick in bricks)
        {
            // Any layer other than 10 counts as kill. Every brick must have a Rigidbody, since
            // WakeUp is called on it.
            if (brick.gameObject.layer == 10)
            {
                saveBricks.Add(brick);
            }
            else
            {
                killBricks.Add(brick);
            }

            brick.GetComponent<Rigidbody>().WakeUp();
        }

        totalKills = killBricks.Count;
        totalSaves = saveBricks.Count;
    }

    //  1,123321,23123,0,2;
    //  numberofshape ,scale , position , angle , layer   
    public void GenerateLevelWithCSV(string levelData)
    {
        saveBricks = new List<Brick>();
        killBricks = new List<Brick>();
        string[] data = levelData.Split(';');
        float lowestBrickPivot = 999;
        float lowestBrickScale = 0;
        for (int i = 0; i < data.Length - 1; i++)
        {
            var fragmentedData = data[i].Split(',');
            var scaleValues = fragmentedData[1].Split('@');
            var pos = fragmentedData[2].Split('@');
            // Level data uses dot decimals whatever the device's locale.
            var position = new Vector3(float.Parse(pos[0], CultureInfo.InvariantCulture), float.Parse(pos[1], CultureInfo.InvariantCulture), float.Parse(pos[2], CultureInfo.InvariantCulture));
            var scale = new Vector3(float.Parse(scaleValues[0], CultureInfo.InvariantCulture), float.Parse(scaleValues[1], CultureInfo.InvariantCulture), float.Parse(scaleValues[2], CultureInfo.InvariantCulture));
            int shapeIndex = GetShapeIndex(fragmentedData[0]);

            var brick = Instantiate(shapes[shapeIndex], transform);

            brick.transform.localPosition = position;
            // The world rotation is set, so only the record's Y angle applies, whatever the
            // level's own rotation is.
            brick.transform.rotation = Quaternion.Euler(0, float.Parse(fragmentedData[3], CultureInfo.InvariantCulture), 0);
            brick.transform.localScale = scale;

            float pivotHeight = -transform.position.y + brick.transform.position.y;
            // Tracks the brick with the lowest relative Y; the level is later lifted so that
            // brick's base sits at Y 0.
            if (pivotHeight<lowestBrickPivot)
            {
                lowestBrickPivot = pivotHeight;
                lowestBrickScale = brick.transform.lossyScale.y;
            }
            // A field 4 of "0" makes a kill brick; any other value makes a save brick.
            brick.layer = fragmentedData[4] == "0" ? 9 : 10;
            var brickComponent = brick.GetComponent<Brick>();
            if (fragmentedData[4] != "0")
            {
                brickComponent.type = ObjectType.Save;
                brickComponent.gameObject.layer = 10;
                brickComponent.GetComponent<ThemedObject>().color = ObjectColor.SaveColor;
                saveBricks.Add(brickComponent);
            }
            else
            {
                brickComponent.type = ObjectType.Kill;
                brickComponent.gameObject.layer = 9;
                brickComponent.GetComponent<ThemedObject>().color = ObjectColor.KillColor;
                killBricks.Add(brickComponent);
            }
        }
        var levelPosition = transform.position;
        // For example, a lowest pivot of -0.2 with scale Y 0.4 puts the level at 0.2 + 0.2 = 0.4.
        // With no records the pivot stays at 999, and the level moves to Y -999.
        levelPosition.y = -lowestBrickPivot + 0.5f*lowestBrickScale;
        transform.position = levelPosition;
    }

    public void build(string data)
    {
    }

    private IEnumerator grav()
    {
        float animtime = 5f;
        float t = 0;
        while (t < animtime)
        {
            yield return null;
            t += Time.deltaTime;
            var rt = t / animtime;
            Physics.gravity = Vector3.Lerp(Vector3.zero, Vector3.down * 9.81f, rt);
        }
    }

    public void brickFallen(Brick b)
    {
        // Only killBricks is updated. Any exception from Destroy or Remove is swallowed.
        try
        {
            Destroy(b.gameObject);
            killBricks.Remove(b);
        }
        catch (Exception e)
        {
        }
    }

    private int GetShapeIndex(string s)
    {
        switch (s)
        {
            case "B":
                return 0;
            case "S":
                return 1;
            case "C":
                return 2;
            case "P":
                return 3;
        }

        // Unknown letters fall back to index 0.
        return 0;
    }

    public void calculateBottom()
    {
        collectBricks();
        Transform lowestBrick = null;
        float minDistance = 999999f;
        // Keeps the save brick with the smallest level-minus-brick Y difference, which is the one
        // highest relative to the level.
        foreach (var saveBrick in saveBricks)
        {
            if (lowestBrick == null)
            {
                lowestBrick = saveBrick.transform;
                minDistance = transform.position.y - lowestBrick.position.y;
            }
            else
            {
                var distance = transform.position.y - saveBrick.transform.position.y;
                Debug.Log(distance);
                if (distance < minDistance)
                {
                    minDistance = distance;
                    lowestBrick = saveBrick.transform;
                }
            }
        }

        try
        {
            Debug.Log("distance " + minDistance + "   " +
                      lowestBrick.lossyScale.x);
            // The level rises by that difference plus half the brick's X scale, and takes the sum
            // as its name. For example, level Y 0 with save bricks at -0.5 and -0.1 and X scale
            // 0.4 moves it up 0.3. With no save bricks, the null brick throws, the exception is
            // written to the console, and the level does not move.
            transform.position += Vector3.up * (minDistance + lowestBrick.lossyScale.x * 0.5f);
            name = (minDistance + lowestBrick.lossyScale.x * 0.5f).ToString();
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
        }
    }
}
