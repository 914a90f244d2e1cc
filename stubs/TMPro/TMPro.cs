// Stand-in for TextMesh Pro (TMP_Text, TextMeshProUGUI, TMP_InputField): text components that keep their text.
using System;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        string value = "";
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

        /// <summary>Setting a different text fires onValueChanged.</summary>
        public string text
        {
            get => value;
            set
            {
                var v = value ?? "";
                if (v == this.value) return;
                this.value = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
