/*
 * Runs the continue screen shown after a game session. Init must be called first: it stores the
 * director, adjusts layout, starts the animations, shows the session score and shows either the
 * VIP or the non-VIP button. Non-VIP players have to watch a rewarded ad to continue, while VIP
 * players continue at once. Analytics events are logged only for non-VIP accounts.
 */
using CrimsonAnalytics.Offers;
using CrimsonPlugins;
using System;
using UnityEngine;

public class ContinueSceneController : MonoBehaviour {

    [SerializeField]
    private ContinueSceneSessionScore continueSceneSessionScore;
    [SerializeField]
    private SceneRatioAdjuster ratioAdjuster;
    [SerializeField]
    private SceneCanvasAnimationsInitializer animationsInitializer;
    [SerializeField]
    private GameObject buttonWithoutVIP;
    [SerializeField]
    private GameObject buttonWithVIP;

    private IContinueSceneDirector director;

    public void Init(IContinueSceneDirector director, ISessionInfo sessionInfo) {
        this.director = director;

        ratioAdjuster.Init();
        animationsInitializer.Init(true);
        animationsInitializer.StartAnimations();

        continueSceneSessionScore.Init(sessionInfo);

        buttonWithoutVIP.SetActive(!VIP.IsVIPAccount);
        buttonWithVIP.SetActive(VIP.IsVIPAccount);

        if(!VIP.IsVIPAccount) {
            Continue.Displayed.LogEvent();
        }
    }

    public void OnContinueButtonClick() {
        // The timestamp is written before the ad plays, so it is recorded even when the ad is not
        // fully watched.
        PlayerPrefsAdapter.LastContinueCollectedTime = DateTime.UtcNow;
        if(!VIP.IsVIPAccount) {
            // Music stays muted while the ad plays, and OnVideoAdClosed unmutes it.
            SoundManager.Instance.MuteMusicWhenMinimised();
            AdAdapter.GetInstance().ShowRewardAds(null, OnVideoAdClosed);
        } else {
            director.ContinueGame();
        }
    }

    public void OnExitButtonClick() {
        director.LoadMainScreen();

        if(!VIP.IsVIPAccount) {
            Continue.Skipped.LogEvent();
        }
    }

    private void OnVideoAdClosed(bool wasFullyAdWatched) {
        SoundManager.Instance.UnmuteMusicWhenMaximised();

        if(wasFullyAdWatched) {
            director.ContinueGame();
            Continue.Collected.LogEvent();
        } else {
            // An ad that is not fully watched is handled like pressing exit: the main screen loads
            // and Skipped is logged.
            OnExitButtonClick();
        }
    }
}
