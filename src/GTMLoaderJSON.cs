/*
 * Fills the editorValues list on the GoogleTagEditorMode component from a JSON container export.
 * Reload clears the list and adds one entry for each supported variable (types "c", "gae" and
 * "vc"). It then appends two built-in entries.
 */
using UnityEngine;

[RequireComponent(typeof(GoogleTagEditorMode))]
public class GTMLoaderJSON : MonoBehaviour {

    GoogleTagEditorMode GTM;

    /// <summary>
    /// The component is fetched on each call, and RequireComponent ensures one exists on this
    /// object.
    /// </summary>
    public void Reload()
    {
        GTM = GetComponent<GoogleTagEditorMode>();
        LoadJSON();
        AddBuiltInVariables();
    }

	void LoadJSON()
	{
		// On a missing or empty file the old list is kept, and Reload still appends the built-in
		// entries after it.
		if(GTM.jsonFile == null || GTM.jsonFile.text.Length < 1)
		{
			Debug.LogError("JSON file doesn't exist or it's empty");
			return;
		}

		GTM.editorValues.Clear ();

		SimpleJSON.JSONNode n = SimpleJSON.JSON.Parse(GTM.jsonFile.text);

		// Variables of any other type are skipped.
		var variables = n ["containerVersion"] ["variable"];
		for(int i = 0; i < variables.Count; i++)
		{
			// non-redirect variables
			if(variables[i]["type"].Value == "c")
			{
				LoadVariable(variables[i]);
			}

			// experiment variables
            if (variables[i]["type"].Value == "gae")
            {
                LoadExperiment(variables[i]);
            }
			// value collection
            if (variables[i]["type"].Value == "vc")
            {
                LoadValueCollection(variables[i]);
            }
		}
	}

	// Load a standard key/value pair
	void LoadVariable(SimpleJSON.JSONNode node)
	{
		GoogleTagEditorMode.Value temp = new GoogleTagEditorMode.Value ();
		temp.key = node ["name"].Value;
		// Only the first parameter's value is read, so {"name":"A","parameter":[{"value":"5"}]}
		// becomes A = 5.
		temp.value = node ["parameter"][0]["value"].Value;
		GTM.editorValues.Add (temp);
	}

    void LoadValueCollection(SimpleJSON.JSONNode node)
    {
        // The text is split by hand, not parsed as JSON. "{'a': '1', 'b': '2'}" splits at the
        // commas, drops spaces and braces, splits at the colons and drops quotes, giving a = 1 and
        // b = 2. Keys and values must not contain ',' or ':'. A piece with no ':' makes temp[1]
        // throw.
        string convertedString = node["parameter"][0]["value"].Value;
        convertedString = convertedString.Replace("\n", string.Empty);
        string[] data = convertedString.Split(',');
        for(int i = 0; i< data.Length;i++)
        {
            data[i] = data[i].Trim(new char[] { ' ', '{', '}' });
            string[] temp = data[i].Split(':');
            for (int j = 0; j < temp.Length; j++)
            {
                temp[j] = temp[j].Trim(new char[] { '\'', ' ' });

            }

            GoogleTagEditorMode.Value tmp = new GoogleTagEditorMode.Value();
            tmp.key = temp[0];
            tmp.value = temp[1];

            GTM.editorValues.Add(tmp);
        }



    }

	void LoadExperiment(SimpleJSON.JSONNode node)
	{
        // Reads the "variations" parameter, takes the first list item and then the second map
        // entry, and splits the text the same way as a value collection.
        string convertedString = GetNodeWhere(node["parameter"], "key", "variations")["list"][0]["map"][1]["value"].Value;
        convertedString = convertedString.Replace("\n", string.Empty);

        string[] data = convertedString.Split(',');
        for (int i = 0; i < data.Length; i++)
        {
            data[i] = data[i].Trim(new char[] { ' ', '{', '}' });
            string[] temp = data[i].Split(':');
            for (int j = 0; j < temp.Length; j++)
            {
                temp[j] = temp[j].Trim(new char[] { '\'', ' ' });

            }
            GoogleTagEditorMode.Value tmp = new GoogleTagEditorMode.Value();
            tmp.key = temp[0];
            tmp.value = temp[1];

            GTM.editorValues.Add(tmp);



        }
	}

	/// <summary>
	/// Returns the first array element whose field equals value, or null when no element matches.
	/// </summary>
	SimpleJSON.JSONNode GetNodeWhere(SimpleJSON.JSONNode parentNode, string key, string value)
	{
		foreach(SimpleJSON.JSONNode node in parentNode.AsArray)
		{
            if (node[key].Value == value)
            {
                return node;
            }
				
		}
		return null;
	}

    void AddBuiltInVariables()
    {
        // These two entries always go at the end, after the loaded values.
        GoogleTagEditorMode.Value temp = new GoogleTagEditorMode.Value();
        temp.key = "Container Version";
        temp.value = "-1";
        GTM.editorValues.Add(temp);
        GoogleTagEditorMode.Value temp2 = new GoogleTagEditorMode.Value();
        temp2.key = "expKey";
        temp2.value = string.Empty;
        GTM.editorValues.Add(temp2);
    }

}
