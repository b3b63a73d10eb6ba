// Stand-in for Unity's UnityEngine.EventSystems.EventTrigger (the engine is not available here): a UI
// object's pointer-down and pointer-up callbacks, each a UnityEvent that a prefab binds (a hold button:
// pressed, then released). A test presses with pointerDown.Invoke() and releases with pointerUp.Invoke().
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public class EventTrigger : MonoBehaviour
    {
        public UnityEvent pointerDown = new UnityEvent();
        public UnityEvent pointerUp = new UnityEvent();
    }
}
