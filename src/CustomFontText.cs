using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows prop's text in its top colour on the UI Text of this object.
/// </summary>
[RequireComponent(typeof(Text))]
public class CustomFontText : MonoBehaviour {

    public Properties prop;

    public void Refresh() {
        var text = GetComponent<Text>();
        text.text = prop.textValue;
        text.color = prop.topColor;
    }

    [Serializable]
    public class Properties {
        public string textValue;
        public Color topColor = Color.white;
    }
}
