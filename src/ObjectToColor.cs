/// <summary>
/// Holds one colorable object, its GameObject and RageSpline, with an original color, an animation
/// color, a current color and an emboss size, all set by the constructor. changeColorAnimation only
/// logs the color it receives.
/// </summary>
[System.Serializable]
public class ObjectToColor {
    public UnityEngine.GameObject objectGO;
    public RageSpline objectRS;
    public UnityEngine.Color originalColor;
    public UnityEngine.Color animationColor;
    public UnityEngine.Color currentColor;
    public float animationEmbossSize;
    public ObjectToColor(UnityEngine.GameObject o, RageSpline o2, UnityEngine.Color c, UnityEngine.Color c2, UnityEngine.Color c3, float e) {
        objectGO = o;
        objectRS = o2;
        originalColor = c;
        animationColor = c2;
        currentColor = c3;
        animationEmbossSize = e;
    }
    public virtual void changeColorAnimation(UnityEngine.Color newColor) {
        UnityEngine.Debug.Log(newColor);
    }
}
