// Stand-in for Unity's UnityEngine.Canvas and RectTransformUtility (the engine is not available here).
// ScreenPointToLocalPointInRectangle: the rectangle is taken to cover the screen centred on it
// (a screen-space canvas, scale 1), so localPoint = screenPoint - (Screen.width / 2, Screen.height / 2),
// whatever the camera; it always returns true.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = new Vector2(screenPoint.x - Screen.width * 0.5f, screenPoint.y - Screen.height * 0.5f);
            return true;
        }
    }
}
