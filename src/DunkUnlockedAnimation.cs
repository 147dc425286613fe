/*
 * Plays the dunk-unlocked celebration. Init prepares each canvas animation. RunAnimation then
 * writes the dunk name into every text, starts the canvas animations and the confetti, and fades
 * in the play button after a delay.
 */
using System.Collections;
using UnityEngine;

public class DunkUnlockedAnimation : MonoBehaviour {

    [SerializeField]
    private BaseCanvasAnimation[] animations;

    [SerializeField]
    private CustomFontText[] texts;

    [SerializeField]
    private ConfettiAnimation confettiAnimation;

    [SerializeField]
    private CanvasGroup playButton;

    [SerializeField]
    private float alphaDelay = 1;

    [SerializeField]
    private float alphaDuration = 0.5f;

    public void Init() {
        foreach(var animation in animations) {
            animation.Init();
        }
    }

    public void RunAnimation(string dunkName) {

        StartCoroutine(PlayButtonCor());

        foreach(var text in texts) {
            text.prop.textValue = dunkName;
            text.Refresh();
        }

        foreach(var animation in animations) {
            animation.StartAnimation();
        }

        confettiAnimation.RunAnimation();
    }

    private IEnumerator PlayButtonCor() {
        // The button is hidden at once so it stays invisible during alphaDelay.
        playButton.alpha = 0;
        yield return new WaitForSeconds(alphaDelay);
        var t = 0f;
        // Alpha rises linearly, so with alphaDuration 0.5 the fade takes about half a second. The
        // loop exits once t passes 1, and the final assignment leaves the button fully opaque.
        while(t <= 1) {
            playButton.alpha = t;
            t += Time.deltaTime / alphaDuration;
            yield return null;
        }
        playButton.alpha = 1;
    }
}
