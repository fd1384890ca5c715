/*
 * Turns off vSync so the frame-rate cap applies, then caps the game at 60 frames per second on
 * start.
 */
using UnityEngine;

public class FPSController : MonoBehaviour
{
    void Start ()
    {
        // With vSync on, targetFrameRate would be ignored.
        QualitySettings.vSyncCount = 0;
        switchToHigh();
    }
	
	public void switchToHigh()
    {
        Application.targetFrameRate = 60;
    }
}
