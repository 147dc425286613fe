using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Fades its CanvasGroup from startAlpha to endAlpha over duration, raises OnAnimationEnd, then
/// starts its child animations unless InvokeChildsAnimation was set false.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class BaseCanvasAnimation : MonoBehaviour {

    [SerializeField]
    private float startAlpha = 0;
    [SerializeField]
    private float endAlpha = 1;
    [SerializeField]
    private float duration = 0.5f;
    [SerializeField]
    private BaseCanvasAnimation[] childAnimations;

    public event Action OnAnimationEnd;

    public bool InvokeChildsAnimation { get; set; } = true;

    private CanvasGroup canvasGroup { get { return GetComponent<CanvasGroup>(); } }

    /// <summary>
    /// Puts this animation and its children in their start state.
    /// </summary>
    public void Init() {
        StopAllCoroutines();
        canvasGroup.alpha = startAlpha;
        foreach(var child in childAnimations) {
            child.Init();
        }
    }

    /// <summary>
    /// Puts this animation and its children in their end state, as if they had run.
    /// </summary>
    public void SetEndState() {
        StopAllCoroutines();
        canvasGroup.alpha = endAlpha;
        foreach(var child in childAnimations) {
            child.SetEndState();
        }
    }

    public void StartAnimation() {
        StopAllCoroutines();
        StartCoroutine(AnimationCor());
    }

    private IEnumerator AnimationCor() {
        var t = 0f;
        while(t < 1) {
            canvasGroup.alpha = Mathf.Lerp(startAlpha, endAlpha, t);
            t += Time.deltaTime / duration;
            yield return null;
        }
        canvasGroup.alpha = endAlpha;

        if(OnAnimationEnd != null) {
            OnAnimationEnd();
        }
        if(InvokeChildsAnimation) {
            foreach(var child in childAnimations) {
                child.StartAnimation();
            }
        }
    }
}
