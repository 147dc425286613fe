/*
 * While enabled, cycles the color of the Image on the same GameObject through colors every
 * timeSpan seconds, starting from the first color on each enable.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ImageColorBlink : MonoBehaviour {

    [SerializeField]
    private Color[] colors;

    private int currentIndex;

    [SerializeField]
    private float timeSpan = 0.5f;

    private Image image;

    private void OnEnable() {
        // The Image is fetched again on each enable, and without one nothing changes color and no
        // coroutine starts.
        image = GetComponent<Image>();
        currentIndex = 0;
        if(image != null) {
            RefreshColor();
            StartCoroutine(ChangeColorCor());
        }
    }

    private IEnumerator ChangeColorCor() {
        while(true) {
            yield return new WaitForSeconds(timeSpan);
            currentIndex++;
            currentIndex = currentIndex % colors.Length;
            RefreshColor();
        }
    }

    private void RefreshColor() {
        if(image != null) {
            image.color = colors[currentIndex];
        }
    }
}
