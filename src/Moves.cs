using System.Collections;
using UnityEngine;

/// <summary>
/// Runs delayed calls and moves for the scene.
/// </summary>
public class Moves : MonoBehaviour
{
    public static Moves instance;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The delay is in seconds; 0 means the next frame.
    /// </summary>
    public void executeWithDelay(NoParameterDelegate action, float delay = 0)
    {
        StartCoroutine(delayed(action, delay));
    }

    private IEnumerator delayed(NoParameterDelegate action, float delay)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        else
        {
            yield return null;
        }

        action();
    }
}
