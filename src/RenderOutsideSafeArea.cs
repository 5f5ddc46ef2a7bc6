using UnityEngine;

/// <summary>
/// The part of the screen outside the notch, in pixels.
/// </summary>
public class RenderOutsideSafeArea : MonoBehaviour
{
    public static Rect safeArea
    {
        get { return Screen.safeArea; }
    }
}
