using UnityEngine;
using System.Collections.Generic;
using System;

public class GoogleTagEditorMode : MonoBehaviour {



	[Serializable]
	public class Value
	{
		public string key;
		public string value;
	}
	/// <summary>
	/// JSON file for fake backend.
	/// </summary>
	public TextAsset jsonFile;
	/// <summary>
	/// The editor values. Used to mimic GTM responces. Intended to read from .JSON export
	/// </summary>
	public List<Value> editorValues;
    public int GetAchievementFrequency() {
        var context = "AchievementFrequency";
        // The long from Tag Manager is narrowed to int, so values beyond int's range wrap around.
        return (int)GoogleTagManagerPlugin.Instance.GetLong(context);
    }

    public string GetVariation()
    {

        var context = "siema";
        return GoogleTagManagerPlugin.Instance.GetString(context);


    }
}
