/*
 * Gives its renderer the ThemeController material for its color, once at Start and again whenever
 * setMaterial is called.
 */
using UnityEngine;

public class ThemedObject : MonoBehaviour
{
    public ObjectColor color;
    
    private void Start()
    {
        setMaterial();
    }

    void handleThemeChanged()
    {
        setMaterial();
    }

    public void setMaterial()
    {
        Material themedMaterial = ThemeController.Instance.GetMaterial(color);
        GetComponent<Renderer>().material = themedMaterial;
    }
}
