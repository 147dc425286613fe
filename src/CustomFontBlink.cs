/*
 * While enabled, cycles the top color of every target text through the colors list, changing every
 * timeSpan seconds. Each time it is enabled it restarts from the first color.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class CustomFontBlink : MonoBehaviour {

    [SerializeField]
    private CustomFontText[] targets;
    [SerializeField]
    private Color[] colors;

    private int currentIndex;

    [SerializeField]
    private float timeSpan = 0.5f;

    private void OnEnable() {
        currentIndex = 0;
        // With no targets nothing is colored and no coroutine starts.
        if(targets != null && targets.Count() > 0) {
            RefreshColor();
            StartCoroutine(ChangeColorCor());
        }
    }

    private IEnumerator ChangeColorCor() {
        while(true) {
            yield return new WaitForSeconds(timeSpan);
            currentIndex++;
            // The index wraps around, so with 3 colors it runs 0, 1, 2, 0, …
            currentIndex = currentIndex % colors.Length;
            RefreshColor();
        }
    }

    private void RefreshColor() {
        if(targets != null) {
            foreach(var text in targets) {
                text.prop.topColor = colors[currentIndex];
                text.Refresh();
            }
        }
    }
}
