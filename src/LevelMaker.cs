/*
 * Turns each direct child into a brick. Every child gets a BoxCollider and a Brick, and children
 * whose names contain "Box" also get a light, damped Rigidbody. The layer is 10 for names
 * containing "fall" and 9 for the rest.
 */
using System;
using UnityEngine;

public class LevelMaker : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void buildLevel()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            var brick = transform.GetChild(i).gameObject;
            if (brick.name.Contains("Box"))
            {
                var rigid = brick.AddComponent<Rigidbody>();
                rigid.mass = 0.001f;
                // Freezing X and Z position and all rotation leaves the body free to move only
                // along Y.
                rigid.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ |
                                    RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY |
                                    RigidbodyConstraints.FreezeRotationZ;
                rigid.drag = 2f;
                rigid.angularDrag = 1;
            }

            brick.AddComponent<BoxCollider>();
            brick.AddComponent<Brick>();

            // On an active object, Brick's Awake runs inside AddComponent, so the layer set here
            // replaces the one Brick chose from the name.
            if (brick.name.Contains("fall"))
            {
                brick.layer = 10;
            }
            else
            {
                brick.layer = 9;
            }
        }
    }
}
