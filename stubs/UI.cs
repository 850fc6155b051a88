// Stand-in for Unity's UI (no Unity on these machines): UI components hold what the code sets; nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// The lower bound is fixed at 0 here, while Unity's Slider has a settable minValue.
        /// </summary>
        float currentValue;
        float max = 1f;

        // Kept within 0..maxValue.
        public float value
        {
            get => currentValue;
            set => currentValue = value < 0f ? 0f : value > max ? max : value;
        }

        public float maxValue
        {
            get => max;
            set
            {
                max = value;
                this.value = currentValue;
            }
        }
    }

    public class GraphicRaycaster : Behaviour
    {
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }
}
