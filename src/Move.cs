using System.Collections;
using UnityEngine;

/// <summary>
/// The moved object with its start and end values; the end values start as the current ones.
/// </summary>
public class MoveObject
{
    public GameObject gameObject;
    public Vector3 startPosition;
    public Vector3 startLocalPosition;
    public Vector3 endPosition;
    public Vector3 endLocalPosition;

    public MoveObject(GameObject obj)
    {
        gameObject = obj;
        readStartValues();
        endPosition = startPosition;
        endLocalPosition = startLocalPosition;
    }

    public void readStartValues()
    {
        startPosition = gameObject.transform.position;
        startLocalPosition = gameObject.transform.localPosition;
    }
}

/// <summary>
/// Moves an object from its start values to obj's end values over animTime seconds, then calls callback once.
/// </summary>
public class Move
{
    public MoveObject obj;
    public float animTime;
    public MoveType moveType;
    public NoParameterDelegate callback;
    public bool resetStartValues;

    private Coroutine _routine;

    public Move(GameObject gameObject)
    {
        obj = new MoveObject(gameObject);
    }

    public void run()
    {
        if (resetStartValues) obj.readStartValues();
        _routine = Moves.instance.StartCoroutine(animate());
    }

    public void start()
    {
        run();
    }

    public void stop()
    {
        Moves.instance.StopCoroutine(_routine);
    }

    private IEnumerator animate()
    {
        float t = 0;
        while (t < animTime)
        {
            yield return null;
            t += Time.deltaTime;
            var transform = obj.gameObject.transform;
            if (moveType == MoveType.LOCAL)
            {
                transform.localPosition = Vector3.Lerp(obj.startLocalPosition, obj.endLocalPosition, t / animTime);
            }
            else
            {
                transform.position = Vector3.Lerp(obj.startPosition, obj.endPosition, t / animTime);
            }
        }

        if (callback != null) callback();
    }
}
