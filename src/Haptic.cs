using UnityEngine;

/// <summary>
/// Available types of Haptic Feedback that could be used
/// </summary>
public enum HapticTypes
{
    Warning,
    Success,
    Failure,
    LightImpact,
    MediumImpact,
    HeavyImpact,
}
static public class Haptic {
    private const float CoolDown = 0.08f;

    static float _lastVibrationTime;

    /// <summary>
    /// Vibrates the device unless the last vibration was less than CoolDown ago.
    /// </summary>
    static public void Vibrate(HapticTypes type)
    {
        if (Time.time - _lastVibrationTime < CoolDown) return;
        _lastVibrationTime = Time.time;
        Handheld.Vibrate();
    }
}
