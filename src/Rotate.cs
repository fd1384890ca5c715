using UnityEngine;

public class Rotate : MonoBehaviour
{
    private float _time;

    // Update is called once per frame
    void Update()
    {
        _time += Time.deltaTime;
        // Oscillates vertically between -1 and 1 about the parent, one cycle every 2π seconds.
        transform.localPosition = Mathf.Sin(_time) * Vector3.up;
    }
}
