/*
 * Collects stateless extension helpers for integer powers, tolerant range checks, string parsing,
 * transform edits, object sizing and component toggling, plus a coroutine that animates an Image
 * fill. Each method works only on its arguments. The Size and component-toggle overloads come in
 * GameObject and Component pairs with the same logic, and Size relies on the HasComponent helpers
 * defined further down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class ExtensionMethods
{

    /// <summary>
    /// Multiplies input by itself power times; for example 3.ToPowerOf(4) gives 81. A power of zero
    /// or less returns 1, and results past int range wrap around without an error in the default
    /// unchecked context.
    /// </summary>
    public static int ToPowerOf(this int input, int power)
    {
        int ret = 1;
        for (int i = 0; i < power; i++)
            ret *= input;

        return ret;
    }

    public static bool IsBetween(this float value, float min, float max)
    {
        // Both ends are inclusive, and Mathf.Approximately also lets values a float rounding error
        // outside a bound count as inside.
        return (value > min || Mathf.Approximately(value, min)) && (value < max || Mathf.Approximately(value, max));
    }

    public static string[] TrimSplit(this String s, char separator)
    {
        // Example: " a , b ".TrimSplit(',') gives ["a", "b"]. Empty pieces between consecutive
        // separators are kept as empty strings.
        string[] tmp = s.Trim().Split(separator);
        for(int i = 0;i < tmp.Length;i++)
        {
            tmp[i] = tmp[i].Trim();
        }
        return tmp;
    }

    public static string UppercaseFirstLetter(this string s)
    {
        // An empty string comes back unchanged; only the first character is changed, and the rest
        // keep their case.
        if(s.Length > 0)
        {
            char[] tmp = s.ToCharArray();
            tmp[0] = char.ToUpper(tmp[0]);
            return new string(tmp);
        }
        return s;
    }

    public static int ToInt(this char c, string crashInfo = "no additional info")
    {
        // GetNumericValue returns -1 for non-numeric characters, which triggers the exception. A
        // fractional numeric character is truncated by the int cast.
        if ((int)Char.GetNumericValue(c) == -1) throw new ArgumentException("Invalid conversion: char ('" + c + "') to int (" + crashInfo + ")");
        return (int)Char.GetNumericValue(c);
    }

    public static int ToInt(this String s, string crashInfo = "no additional info")
    {
        // An empty string counts as 0 instead of failing. A null string throws when Length is
        // read.
        if (s.Length < 1) return 0;
        int ret;
        // Int32.TryParse with no culture argument uses the current culture, and surrounding
        // whitespace is allowed.
        if (!Int32.TryParse(s, out ret)) throw new ArgumentException("Invalid conversion: string (\"" + s + "\") to int (" + crashInfo + ")");
        return ret;
    }

    public static float ToFloat(this string s, string crashInfo = "no additional info")
    {
        // Single.TryParse here uses the current culture, so whether "1.5" or "1,5" parses depends
        // on the device locale.
        if (s.Length < 1) return 0;
        float ret;
        if (!Single.TryParse(s, out ret)) throw new ArgumentException("Invalid conversion: string (\"" + s + "\") to int (" + crashInfo + ")");
        return ret;
    }

    public static Color ToColor(this String s)
    {
        Color ret = Color.white;
        // The first attempt accepts forms the parser already knows, such as "#FF0000" or named
        // colors. The second adds a '#' so bare hex like "FF0000" also works.
        if (ColorUtility.TryParseHtmlString(s, out ret)) return ret;
        if (!ColorUtility.TryParseHtmlString("#" + s, out ret)) throw new ArgumentException("Invalid conversion: string (\"" + s + "\") to color");
        return ret;
    }

    public static void ResetTransform(this GameObject go)
    {
        // Resets relative to the parent, so the world pose still follows the parent's transform.
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
    }

    public static Color WithAlpha(this Color color, float alpha)
    {
        // Color is a struct, so the original value is left unchanged.
        return new Color(color.r, color.g, color.b, alpha);
    }

    public static void SetLocalScaleX(this Transform transform, float x)
    {
        // Transform properties return Vector3 copies, so a single axis is changed by copying the
        // vector, editing the copy and assigning it back. The same pattern is used by every setter
        // and adder below.
        Vector3 newScale = transform.localScale;

        newScale.x = x;

        transform.localScale = newScale;
    }

    public static void SetLocalScaleY(this Transform transform, float y)
    {
        Vector3 newScale = transform.localScale;

        newScale.y = y;

        transform.localScale = newScale;
    }

    public static void SetLocalScaleZ(this Transform transform, float z)
    {
        Vector3 newScale = transform.localScale;

        newScale.z = z;

        transform.localScale = newScale;
    }

    public static void SetPositionX(this Transform transform, float x)
    {
        Vector3 newPosition = transform.position;

        newPosition.x = x;

        transform.position = newPosition;
    }

    public static void SetPositionY(this Transform transform, float y)
    {
        Vector3 newPosition = transform.position;

        newPosition.y = y;

        transform.position = newPosition;
    }

    public static void SetPositionZ(this Transform transform, float z)
    {
        Vector3 newPosition = transform.position;

        newPosition.z = z;

        transform.position = newPosition;
    }

    public static void SetLocalPositionX(this Transform transform, float x)
    {
        Vector3 newPosition = transform.localPosition;

        newPosition.x = x;

        transform.localPosition = newPosition;
    }

    public static void SetLocalPositionY(this Transform transform, float y)
    {
        Vector3 newPosition = transform.localPosition;

        newPosition.y = y;

        transform.localPosition = newPosition;
    }

    public static void SetLocalPositionZ(this Transform transform, float z)
    {
        Vector3 newPosition = transform.localPosition;

        newPosition.z = z;

        transform.localPosition = newPosition;
    }

    public static void AddPositionX(this Transform transform, float x)
    {
        // Offsets in world space; the SetLocal variants above work in the parent's space instead.
        Vector3 newPosition = transform.position;

        newPosition.x += x;

        transform.position = newPosition;
    }

    public static void AddPositionY(this Transform transform, float y)
    {
        Vector3 newPosition = transform.position;

        newPosition.y += y;

        transform.position = newPosition;
    }

    public static void AddPositionZ(this Transform transform, float z)
    {
        Vector3 newPosition = transform.position;

        newPosition.z += z;

        transform.position = newPosition;
    }

    /// <summary>
    /// Get the width and height of an object, considering flip, rotate and scale
    /// </summary>
    public static Vector3 Size(this GameObject go)
    {
        // Checks run in a fixed order of priority: sprite renderer, mesh renderer, 3D collider, 2D
        // collider. The first match returns the world-space axis-aligned bounds size.
        if (go.HasComponent<SpriteRenderer>()) return go.GetComponent<SpriteRenderer>().bounds.size;
        if (go.HasComponent<MeshRenderer>()) return go.GetComponent<MeshRenderer>().bounds.size;
        if (go.HasComponent<Collider>()) return go.GetComponent<Collider>().bounds.size;
        if (go.HasComponent<Collider2D>()) return go.GetComponent<Collider2D>().bounds.size;
        // Without a renderer or collider, the result is the world-space difference across a unit
        // cube's diagonal. For example, with no rotation and scale (2, 3, 1) it gives (2, 3, 1),
        // and a negative scale gives a negative component.
        Vector3 low = go.transform.TransformPoint(0, 0, 0);
        Vector3 high = go.transform.TransformPoint(1, 1, 1);
        return high - low;
    }

    /// <summary>
    /// Get the width and height of an object, considering flip, rotate and scale
    /// </summary>
    public static Vector3 Size(this Component component)
    {
        if (component.HasComponent<SpriteRenderer>()) return component.GetComponent<SpriteRenderer>().bounds.size;
        if (component.HasComponent<MeshRenderer>()) return component.GetComponent<MeshRenderer>().bounds.size;
        if (component.HasComponent<Collider>()) return component.GetComponent<Collider>().bounds.size;
        if (component.HasComponent<Collider2D>()) return component.GetComponent<Collider2D>().bounds.size;
        Vector3 low = component.transform.TransformPoint(0, 0, 0);
        Vector3 high = component.transform.TransformPoint(1, 1, 1);
        return high - low;
    }

    public static void SetLayer(this GameObject go, string layer)
    {
        // The name is looked up in the project's layer list when the call is made.
        go.layer = LayerMask.NameToLayer(layer);
    }

    public static void EnableComponents<T>(this GameObject go) where T : Component
    {
        // The matching components are cast to Behaviour so that enabled can be set. T is expected
        // to be a Behaviour type, since a component that isn't one casts to null. The array is
        // only scratch space and is not returned.
        Component[] comps = go.GetComponents(typeof(T));
        Behaviour[] behComps = new Behaviour[comps.Length];
        for (int i = 0; i < comps.Length; i++)
        {
            behComps[i] = comps[i] as Behaviour;
            behComps[i].enabled = true;
        }
    }

    public static void EnableComponents<T>(this Component comp) where T : Component
    {
        Component[] comps = comp.GetComponents(typeof(T));
        Behaviour[] behComps = new Behaviour[comps.Length];
        for (int i = 0; i < comps.Length; i++)
        {
            behComps[i] = comps[i] as Behaviour;
            behComps[i].enabled = true;
        }
    }

    public static void DisableComponents<T>(this GameObject go) where T : Component
    {
        Component[] comps = go.GetComponents(typeof(T));
        Behaviour[] behComps = new Behaviour[comps.Length];
        for (int i = 0; i < comps.Length; i++)
        {
            behComps[i] = comps[i] as Behaviour;
            behComps[i].enabled = false;
        }
    }

    public static void DisableComponents<T>(this Component comp) where T : Component
    {
        Component[] comps = comp.GetComponents(typeof(T));
        Behaviour[] behComps = new Behaviour[comps.Length];
        for (int i = 0; i < comps.Length; i++)
        {
            behComps[i] = comps[i] as Behaviour;
            behComps[i].enabled = false;
        }
    }

    public static bool HasComponent<T>(this GameObject gameObject) where T : Component
    {
        // Uses Unity's overloaded null comparison, so destroyed components also count as absent.
        return gameObject.GetComponent<T>() != null;
    }

    public static bool HasComponent<T>(this Component component) where T : Component
    {
        return component.GetComponent<T>() != null;
    }

    public static System.Collections.IEnumerator fillRateCoroutine(this UnityEngine.UI.Image image, float initialFill, float finalFill, float time)
    {
        // Because this is an iterator, the check runs when the coroutine first steps, not when the
        // method is called.
        if (time < Mathf.Epsilon) throw new ArgumentException("Invalid time value: " + time);
        initialFill = Mathf.Clamp(initialFill, 0f, 1f);
        finalFill = Mathf.Clamp(finalFill, 0f, 1f);
        float timeDifference = 0;
        float fillDifference = finalFill - initialFill;

        // deltaTime is already scaled, so multiplying by timeScale makes the fill last the given
        // number of real seconds while timeScale stays constant. For example, with timeScale 0.5
        // and time 2, the fill accumulates 1 scaled second over 2 real seconds.
        time *= Time.timeScale;

        while (timeDifference < time)
        {
            timeDifference += Time.deltaTime;
            // Linear progress: halfway through, the fill sits midway between the clamped start and
            // end values.
            image.fillAmount = initialFill + (fillDifference) * (timeDifference / time);
            yield return new WaitForEndOfFrame();
        }
    }
}
