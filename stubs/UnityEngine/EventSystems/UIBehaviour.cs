// Stand-in for Unity's UnityEngine.EventSystems.UIBehaviour (the engine is not available here):
// the base of the UI components (Graphic, Selectable, GridLayoutGroup).
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }
}
