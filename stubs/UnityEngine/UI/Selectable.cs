// Stand-in for Unity's UnityEngine.UI.Selectable, Button, Slider, Toggle, ToggleGroup and InputField
// (the engine is not available here). Value holders; Button.onClick and Toggle.onValueChanged are real UnityEvents
// (a test or the example "clicks" by calling onClick.Invoke(), or by turning a toggle on).
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        private float min;
        private float max = 1f;
        private float val;

        /// <summary>Clamped to [0, 1], Unity's default range.</summary>
        public float value
        {
            get { return val; }
            set { val = Mathf.Clamp(value, min, max); }
        }
    }

    /// <summary>onValueChanged is called when isOn changes (by a tap, or set by the code). A toggle of a
    /// group (tabs) that turns on first turns the group's other toggles off, their listeners first.</summary>
    public class Toggle : Selectable
    {
        private bool on;

        public ToggleGroup group;

        public UnityEvent onValueChanged { get; set; } = new UnityEvent();

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (on && group != null)
                    foreach (Toggle other in group.gameObject.GetComponentsInChildren<Toggle>(true))
                        if (other != this && other.group == group) other.isOn = false;
                onValueChanged.Invoke();
            }
        }
    }

    /// <summary>Tabs: the toggles below it whose group it is.</summary>
    public class ToggleGroup : UIBehaviour
    {
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }
}
