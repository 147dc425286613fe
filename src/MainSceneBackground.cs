/*
 * Switches the background between its main and options looks. For the main look it moves to the
 * first sibling, which is drawn behind the others; for the options look it moves to the last
 * sibling, which is drawn over them.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainSceneBackground : MonoBehaviour {

    [SerializeField]
    private Image bg;
    [SerializeField]
    private Color mainSceneBG;
    [SerializeField]
    private Color OptionsSceneBG;

    public void SetAsMainSceneBG() {
        this.transform.SetAsFirstSibling();
        bg.color = mainSceneBG;
    }

    public void SetAsOptionsSceneBG() {
        this.transform.SetAsLastSibling();
        bg.color = OptionsSceneBG;
    }
}
