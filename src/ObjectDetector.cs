/*
 * Relays its collider's trigger enter, stay and exit callbacks to public delegate fields. It
 * passes the other collider's GameObject and skips any delegate that is unset.
 */
using UnityEngine;

public class ObjectDetector : MonoBehaviour
{
    public SendGameObject onObjectEnter;
    public SendGameObject onObjectStay;
    public SendGameObject onObjectExit;
    
    /// <summary>
    /// These are plain fields, so callers can replace or clear them with =, as GameController and
    /// PlayerController do, not only add to them.
    /// </summary>
    public SendGameObject onObjectTriggerEnter;
    public SendGameObject onObjectTriggerStay;
    public SendGameObject onObjectTriggerExit;
    
    private void OnTriggerEnter(Collider other)
    {
        if (onObjectTriggerEnter != null)onObjectTriggerEnter(other.gameObject);
    }

    private void OnTriggerStay(Collider other)
    {
        if (onObjectTriggerStay != null)onObjectTriggerStay(other.gameObject);
    }

    private void OnTriggerExit(Collider other)
    {
        if (onObjectTriggerExit != null)onObjectTriggerExit(other.gameObject);
    }
}
