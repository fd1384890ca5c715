/*
 * Returns a pooled object to its pool by resetting its transform and pushing it back onto the
 * pool's stack.
 */
using UnityEngine;

public class Drop : MonoBehaviour
{
    Pool pool;
    public void setPool(Pool p)
    {
        this.pool = p;
    }

    public void refresh()
    {
        transform.localScale = Vector3.one;
        // setPool must be called first; otherwise pool is null and the push fails.
        transform.position = Vector3.one * 9999;
        transform.SetParent(null);
        pool.objects.Push(this);
    }

}
