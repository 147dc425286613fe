using UnityEngine;

/// <summary>
/// Readies the scene's root canvas animations and starts them; each root starts its own children.
/// </summary>
public class SceneCanvasAnimationsInitializer : MonoBehaviour {

    [SerializeField]
    private BaseCanvasAnimation[] animations;

    /// <summary>
    /// Without animation the animations are put straight in their end state.
    /// </summary>
    public void Init(bool animate) {
        foreach(var animation in animations) {
            if(animate) {
                animation.Init();
            } else {
                animation.SetEndState();
            }
        }
    }

    public void StartAnimations() {
        foreach(var animation in animations) {
            animation.StartAnimation();
        }
    }
}
