/*
 * Stand-in for TextMesh Pro (TMPro): the text component and input field the screens set, called
 * members only. Nothing is drawn.
 */
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MaskableGraphic
    {
        public virtual string text { get; set; }

        public void SetText(string value) { text = value; }
        public void SetText(System.Text.StringBuilder value) { text = value.ToString(); }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_InputField : Selectable
    {
        public class OnChangeEvent : UnityEngine.Events.UnityEvent<string> { }

        private string _text = "";

        public OnChangeEvent onValueChanged { get; } = new OnChangeEvent();

        /// <summary>Typing into the field: the text changes and onValueChanged is told.</summary>
        public string text
        {
            get => _text;
            set { _text = value ?? ""; onValueChanged.Invoke(_text); }
        }
    }
}
