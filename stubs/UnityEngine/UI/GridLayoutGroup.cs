// Stand-in for Unity's UnityEngine.UI.GridLayoutGroup (the engine is not available here). A value holder: nothing is laid out.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GridLayoutGroup : UIBehaviour
    {
        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
    }
}
