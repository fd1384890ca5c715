/*
 * Provides UI color utilities: a scene singleton that runs alpha fades and color lerps as
 * coroutines, and static helpers that build colors from 0–255 channels or hex strings. ColorLerp
 * collects lerp settings and hands them to the singleton through its static instance, so
 * ColorManager's Awake must have run before ColorLerp.run is called. Colors parsed from hex are
 * memoized in a static dictionary shared by every caller.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ColorManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; both ColorLerp.run and any other caller of the coroutine starters reach the
    /// component through this field.
    /// </summary>
    public static ColorManager instance;

    
    /// <summary>
    /// Keyed by the exact string passed in, so "#FF0000" and "FF0000" end up as separate entries
    /// holding the same color.
    /// </summary>
    static Dictionary<String, Color> colorCache;

    void Awake ()
    {
        instance = this;

        // Replaces the dictionary, so any colors parsed by static calls before this object woke
        // are dropped from the cache.
        colorCache = new Dictionary<string, Color>();
    }

    public Coroutine fadeCanvas(CanvasGroup canvas, float target, float animTime, float delay)
    {
        return StartCoroutine(fadeCnvs(canvas, target, animTime, delay));
    }

    IEnumerator fadeCnvs(CanvasGroup canvas, float target, float animTime, float delay)
    {
        // A zero delay skips the wait and starts fading in the current frame.
        if (delay != 0)
        {
            yield return new WaitForSeconds(delay);
        }
        float t = 0;
        // The fade starts from whatever alpha the group has when the delay ends, not when the fade
        // was requested.
        float start = canvas.alpha;
        while (t <= animTime)
        {
            // Example: with start 0, target 1 and animTime 0.3, at t = 0.15 the fraction is 0.5
            // and alpha becomes 0.5.
            float alpha = t / animTime;

            canvas.alpha = start + ((target - start) * alpha);
            t += Time.deltaTime;
            yield return null;
        }
        // The loop exits once t passes animTime, usually at a fraction just under 1, so the target
        // is assigned explicitly.
        canvas.alpha = target;
    }

    public static Color Color(int R, int G, int B, int A)
    {
        // Maps each 0–255 channel to Unity's 0–1 range; for example 128 becomes about 0.502.
        return new Color(R / 255.0f, G / 255.0f, B / 255.0f, A / 255.0f);
    }

    public static Color Color(int R, int G, int B)
    {
        return Color(R, G, B, 255);
    }

    public static Color Color(string hex)
    {
        // Created lazily because the static parser can be called before any ColorManager has run
        // Awake.
        if (colorCache == null)
        {
            colorCache = new Dictionary<String, Color>();
        }

        if (colorCache.ContainsKey(hex))
        {
            return colorCache[hex];
        }

        string key = hex;

        if (hex.Contains("#"))
        {
            // Only the first character is removed, so a '#' is expected at the start of the
            // string.
            hex = hex.Substring(1);
        }

        // Example: "#FF8000" becomes "FF8000", giving r 255, g 128, b 0 and alpha 255, which is
        // roughly (1, 0.502, 0, 1).
        int r = int.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        int g = int.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        int b = int.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        int a = 255;

        // A string longer than six hex digits carries alpha in its seventh and eighth characters.
        if (hex.Length > 6)
        {
            a = int.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
        }

        Color ret = Color(r, g, b, a);

        colorCache.Add(key, ret);

        return ret;
    }

    public Coroutine startLerp(Image img, Text txt, Color start, Color end, float animTime, float delay, NoParameterDelegate callBack)
    {
        return StartCoroutine(lerpColor(img, txt, start, end, animTime, delay, callBack));
    }
    IEnumerator lerpColor(Image img, Text txt, Color start, Color end, float animTime, float delay, NoParameterDelegate callBack)
    {
        // The element keeps its current color during the delay; the start color is applied only
        // after the wait.
        yield return new WaitForSeconds(delay);

        if (img != null)
        {
            img.color = start;
        }
        if (txt != null)
        {
            txt.color = start;
        }

        float time = 0;
        while (time <= animTime)
        {
            // Same linear timing as the alpha fade: halfway through animTime the colors are mixed
            // 50/50.
            float perc = time / animTime;
            if (img != null)
            {
                img.color = UnityEngine.Color.Lerp(start, end, perc);
            }
            if (txt != null)
            {
                txt.color = UnityEngine.Color.Lerp(start, end, perc);
            }

            time += Time.deltaTime;
            yield return null;
        }

        // Set explicitly because the last loop step usually stops just short of the end color.
        if (img != null)
        {
            img.color = end;
        }
        if (txt != null)
        {
            txt.color = end;
        }

        // The callback fires only after the end color has been applied.
        if (callBack != null)
        {
            callBack();
        }
    }

    public static Color RandomColor()
    {
        // Integer Random.Range excludes its upper bound, so each channel falls between 0 and 254,
        // with alpha fixed at 255.
        return Color(UnityEngine.Random.Range(0, 255), UnityEngine.Random.Range(0, 255), UnityEngine.Random.Range(0, 255));
    }
}

/// <summary>
/// Holds the settings for one color lerp. Both constructors copy the target's current color into
/// start and end, so the lerp changes nothing until the caller sets end. run passes everything to
/// the ColorManager singleton, which owns the coroutine.
/// </summary>
public class ColorLerp
{
    public Image img;
    public Text txt;
    public float animTime;
    public float delay;
    public Color start, end;
    public NoParameterDelegate callBack;
    public Ease ease;

    public ColorLerp(Image i)
    {
        this.img = i;
        this.txt = null;
        this.start = i.color;
        this.end = start;
        this.animTime = 0;
        this.delay = 0;
    }
    public ColorLerp(Text t)
    {
        this.img = null;
        this.txt = t;
        this.start = txt.color;
        this.end = start;
        this.animTime = 0;
        this.delay = 0;
        this.ease = new Ease(linear);
    }

    public void run()
    {
        ColorManager.instance.startLerp(img, txt, start, end, animTime, delay, callBack);
    }

    float linear(float par)
    {
        return par;
    }
}
