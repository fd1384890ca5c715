/*
 * Shared timing values exposed as compile-time constants, inlined at each use.
 */
using UnityEngine;

public class Constants
{
    public const float transitionTime = 0.2f;
    public const float sleepTime = 0.8f;

    public const float uiAnimTime = 0.3f;

    public const float flyTime = 1.8f;
}
