using UnityEngine;

public static class ArrayExtentions
{
    /// <summary>
    /// A random int in [min, max) other than exclude, unless the range holds nothing else.
    /// </summary>
    public static int GetRandom(int min, int max, int exclude)
    {
        bool skip = exclude >= min && exclude < max && max - min > 1;
        int value = Random.Range(min, skip ? max - 1 : max);
        if (skip && value >= exclude) value++;
        return value;
    }
}
