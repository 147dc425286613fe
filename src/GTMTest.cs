using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GTMTest : MonoBehaviour {

	public Text text;

	/// <summary>
	/// Makes the label visible on start.
	/// </summary>
	void Start()
	{
		// you can activate your script in inspector
		text.enabled = true;
		text.gameObject.SetActive (true);

		StartCoroutine(RefreshText());
	}

	IEnumerator RefreshText()
	{
        yield return null;
	}

}
