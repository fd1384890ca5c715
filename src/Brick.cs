using System;
using UnityEngine;

public class Brick : MonoBehaviour
{
    private Rigidbody rigidbody;

    public ObjectType type;

    private void Awake()
    {
        setLayer();
        // Every brick shrinks to 90% on Awake, leaving gaps between neighbours.
        transform.localScale *=0.9f;
    }

    private void Start()
    {
        rigidbody = GetComponent<Rigidbody>();
    }

    private void addRigidBody()
    {
        var rigid =  gameObject.AddComponent<Rigidbody>();
        rigid.velocity = Vector3.zero;
        rigid.drag = 2;
    }

    private void setLayer()
    {
        ThemedObject themedObject = GetComponent<ThemedObject>();
        // The layer is chosen by the name: names with "save" get layer 10 and the save colour,
        // names without it get layer 9 and the kill colour.
        if (gameObject.name.Contains("save"))
        {
            gameObject.layer = 10;
            themedObject.color = ObjectColor.SaveColor;
        }
        else
        {
            gameObject.layer = 9;
            themedObject.color = ObjectColor.KillColor;   
        }
        themedObject.setMaterial();
    }
}
