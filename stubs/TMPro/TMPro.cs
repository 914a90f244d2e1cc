// Stand-in for TextMesh Pro (TMP_Text, TextMeshProUGUI, TMP_InputField): text components that keep their text.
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
        string value = "";

        public string text { get => value; set => this.value = value ?? ""; }
    }
}
