// Stand-in for the Unity engine's UI components (UnityEngine.UI); not the real engine. Nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>Something shown in the UI with a colour.</summary>
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    /// <summary>A picture, possibly partly filled (fillAmount 0 to 1).</summary>
    public class Image : Graphic
    {
        private Sprite _overrideSprite;

        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;

        public Sprite overrideSprite
        {
            get { return _overrideSprite ?? sprite; }
            set { _overrideSprite = value; }
        }

        /// <summary>Sizes the element to its sprite's pixels.</summary>
        public void SetNativeSize()
        {
            if (sprite && transform is RectTransform rect)
            {
                rect.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
            }
        }
    }

    /// <summary>A label.</summary>
    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    /// <summary>A control that can be made unpressable.</summary>
    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    /// <summary>A button; a click invokes onClick.</summary>
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    /// <summary>A text entry field.</summary>
    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }

    /// <summary>A slider.</summary>
    public class Slider : Selectable
    {
        public float value { get; set; }
    }
}
