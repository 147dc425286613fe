using UnityEngine;

/// <summary>
/// Scales the canvas on this object so its reference resolution fits inside the screen.
/// </summary>
[RequireComponent(typeof(Canvas))]
public class SceneRatioAdjuster : MonoBehaviour {

    [SerializeField]
    private Vector2 referenceResolution = new Vector2(1080, 1920);

    public void Init() {
        var scale = Mathf.Min(Screen.width / referenceResolution.x, Screen.height / referenceResolution.y);
        GetComponent<Canvas>().transform.localScale = new Vector3(scale, scale, 1);
    }
}
