// Stand-in for Unity's UnityEngine.GUIStyle and GUIStyleState (the engine is not available here).
// Value holders: nothing is drawn.
namespace UnityEngine
{
    public class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; } = Color.black;
    }

    public class GUIStyle
    {
        public int fontSize { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }
}
