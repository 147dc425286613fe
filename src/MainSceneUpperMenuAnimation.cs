/*
 * Wraps an enter and an exit canvas animation. Init subscribes once to the exit animation's end.
 * Exit stores a callback that runs when the exit animation ends, and Enter replays the enter
 * animation. Init must run before Exit, or the stored callback is never called.
 */
using System;
using UnityEngine;

public class MainSceneUpperMenuAnimation : MonoBehaviour {

    [SerializeField]
    private BaseCanvasAnimation enterAnimation;
    [SerializeField]
    private BaseCanvasAnimation exitAnimation;

    private Action onExitAnimationEnd;

    public void Init() {
        exitAnimation.OnAnimationEnd += OnExitAnimationEnd;
    }

    public void Exit(Action onExitAnimationEnd) {
        exitAnimation.Init();
        enterAnimation.InvokeChildsAnimation = false;

        this.onExitAnimationEnd = onExitAnimationEnd;

        exitAnimation.StartAnimation();
    }

    public void Enter() {
        enterAnimation.StartAnimation();
    }

    private void OnExitAnimationEnd() {
        onExitAnimationEnd();
    }
}
