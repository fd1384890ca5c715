using System;
using Object = UnityEngine.Object;

/// <summary>
/// Forwards Unity trigger callbacks to assignable delegates; a delegate left null is simply
/// skipped. The collision delegates are never raised here.
/// </summary>
public class ObjectDetector : UnityEngine.MonoBehaviour
{
    public SendGameObject onObjectEnter;
    public SendGameObject onObjectStay;
    public SendGameObject onObjectExit;
    
    public SendGameObject onObjectTriggerEnter;
    public SendGameObject onObjectTriggerStay;
    public SendGameObject onObjectTriggerExit;
    
    private void OnTriggerEnter(UnityEngine.Collider other)
    {
        if (onObjectTriggerEnter != null)onObjectTriggerEnter(other.gameObject);
    }

    private void OnTriggerStay(UnityEngine.Collider other)
    {
        if (onObjectTriggerStay != null)onObjectTriggerStay(other.gameObject);
    }

    private void OnTriggerExit(UnityEngine.Collider other)
    {
        if (onObjectTriggerExit != null)onObjectTriggerExit(other.gameObject);
    }
}
