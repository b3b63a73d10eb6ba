using UnityEngine;

/// <summary>
/// Shortcut for UI code: the RectTransform of any component's object.
/// </summary>
public static class RectTransformExtension
{
    public static RectTransform rectTransform(this Component component)
    {
        RectTransform rect = component.transform as RectTransform;
        if (rect == null)
        {
            rect = component.GetComponent<RectTransform>();
        }
        return rect;
    }
}
