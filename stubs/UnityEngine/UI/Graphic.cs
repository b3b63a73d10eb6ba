// Stand-in for Unity's UnityEngine.UI.Graphic, MaskableGraphic, Text and Image (the engine is not
// available here). Value holders: nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;

        /// <summary>The GameObject's RectTransform.</summary>
        public RectTransform rectTransform => transform as RectTransform;

        /// <summary>No art is shipped: the size is left as it is.</summary>
        public virtual void SetNativeSize() { }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }

        private float fill = 1f;

        /// <summary>Clamped to [0, 1], as in Unity.</summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }
}
