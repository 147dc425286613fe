/*
 * Keeps a text and its shadow copy showing the same string. Text reads only the main text, so both
 * stay in sync only when they are changed through SetText.
 */
using UnityEngine;

public class CustomTextWithShadow : MonoBehaviour {

    [SerializeField]
    private CustomFontText text;
    [SerializeField]
    private CustomFontText shadow;

    public string Text { get { return text.prop.textValue; } }

    public void SetText(string newText) {
        text.prop.textValue = newText;
        shadow.prop.textValue = newText;

        text.Refresh();
        shadow.Refresh();
    }
}
