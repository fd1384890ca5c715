using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses instances of template; Drop.refresh pushes an instance back into objects.
/// </summary>
public class Pool
{
    public GameObject template;
    public int max;
    public Stack<Drop> objects = new Stack<Drop>();

    private int _created;

    public Pool(GameObject template)
    {
        this.template = template;
    }

    /// <summary>
    /// A pooled instance, else a new one while fewer than max exist, else null.
    /// </summary>
    public Drop get()
    {
        if (objects.Count > 0) return objects.Pop();
        if (_created >= max) return null;
        _created++;
        var drop = Object.Instantiate(template).GetComponent<Drop>();
        drop.setPool(this);
        return drop;
    }
}
