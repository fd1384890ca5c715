using UnityEngine;
using UnityEngine.UI;

public class DevelopmentHelper : MonoBehaviour
{
    public Text fps;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Instantaneous frame rate from the last frame only; at a 60 fps cap this reads about 60.
        fps.text = (1 / Time.deltaTime).ToString();
    }
}
