/*
 * Pulls rigidbodies inside its trigger toward its centre on every physics step. Layers 9 and 12
 * are pulled at full strength, and layers 10 and 13 at 0.4.
 */
using UnityEngine;

public class GravityField : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        // Only layers 9 and 12 lose their constraints on entry. Layers 10 and 13 keep theirs here.
        if (other.gameObject.layer == 9 || other.gameObject.layer == 12)
        {
            other
                .GetComponent<Rigidbody>()
                .constraints = RigidbodyConstraints.None;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.layer == 9 || other.gameObject.layer == 12)
        {
            var rigid = other
                .GetComponent<Rigidbody>();

            calculateVelocity(rigid, 1);
            return;
        }

        if (other.gameObject.layer == 10 || other.gameObject.layer == 13)
        {
            var rigid = other
                .GetComponent<Rigidbody>();

            calculateVelocity(rigid, 0.4f);
        }
    }

    private void calculateVelocity(Rigidbody rigidbody, float multiplier)
    {
        Vector3 pos = rigidbody.position - transform.position;
        pos.y = 0;
        float distanceToPlayer = rigidbody.transform.position.y / 0.3f;
        // Lerp clamps t, so within about 0.173 (√0.03) of the centre the velocity blends toward
        // straight down. Farther out it points only inward, scaled by 1 + y/0.3. For example, a
        // body at y 0.3 and 0.3 away with multiplier 1 gets a speed of 0.24.
        float t = pos.sqrMagnitude / 0.03f;

        pos = Vector3.Lerp(Vector3.down * 5, -1f * pos * (1 + distanceToPlayer) * multiplier, t);
        rigidbody.velocity = pos * 0.4f;
    }
}
