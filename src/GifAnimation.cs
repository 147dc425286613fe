/*
 * Flip-book animation that steps the Image's sprite through sprites at fps frames per second and
 * loops back to the first frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class GifAnimation : MonoBehaviour {

    [SerializeField]
    private Sprite[] sprites;
    [SerializeField]
    private float fps = 15;

    private float timer;
    private float span { get { return 1 / fps; } }

    private int spriteIndex;

    private Image image;

    private void Awake() {
        image = GetComponent<Image>();
        // Shows the first frame at once instead of waiting one span.
        RefreshSprite();
    }

    private void Update() {
        timer += Time.deltaTime;
        if(timer >= span) {
            // Subtracting span rather than zeroing the timer keeps leftover time, so the average
            // rate matches fps. At most one frame advances per Update.
            timer -= span;
            spriteIndex++;
            if(spriteIndex >= sprites.Length) {
                spriteIndex = 0;
            }
            RefreshSprite();
        }
    }

    private void RefreshSprite() {
        image.sprite = sprites[spriteIndex];
    }
}
