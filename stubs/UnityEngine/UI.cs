// Stand-in for UnityEngine.UI (Graphic, MaskableGraphic, Image, Text, Selectable, Button, Toggle, Slider): controls keep their state and fire their events.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        float fill = 1;
        public Sprite sprite { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;

        /// <summary>Off when it, or a CanvasGroup on its object or above it, is not interactable.</summary>
        public bool IsInteractable()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var g = t.GetComponent<CanvasGroup>();
                if (g != null && !g.interactable) return false;
            }
            return interactable;
        }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on = true;

        /// <summary>Setting a different value fires onValueChanged.</summary>
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        public float minValue = 0, maxValue = 1;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        float v;

        /// <summary>Clamped into [minValue, maxValue]; a different value fires onValueChanged.</summary>
        public float value
        {
            get => Mathf.Clamp(v, minValue, maxValue);
            set
            {
                float c = Mathf.Clamp(value, minValue, maxValue);
                if (c == v) return;
                v = c;
                onValueChanged.Invoke(c);
            }
        }
    }
}
