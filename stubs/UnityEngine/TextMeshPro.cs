// Stand-in for TextMesh Pro, written from the game's calls so that its scripts run without Unity:
// texts and an input field that keep their state; nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public enum FontStyles { Normal, Bold }

    public class TMP_Text : Component
    {
        public string text = "";
        public Color color = Color.white;
        public float fontSize = 36;
        public FontStyles fontStyle;
        public bool raycastTarget = true;
        public void SetText(string sourceText) => text = sourceText;
    }

    public class TMP_InputField : Component
    {
        public string text = "";
        public int caretPosition;
        public bool isFocused { get; private set; }
        public void ActivateInputField() => isFocused = true;
        public void DeactivateInputField() => isFocused = false;
    }
}
