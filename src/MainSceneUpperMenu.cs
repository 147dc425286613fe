/*
 * Chooses whether the upper menu shows the video gift or the trick unlocker. A stored preference
 * flag flips each time the menu is reached with session info, and it is forced to false on first
 * load or when a trick unlock is due. The video gift appears only when it is ready, the flag is
 * set, no trick is due and this is not the first load; otherwise the trick unlocker appears. After
 * the ad is watched, the GUI refreshes, the trick unlocker returns and the enter animation
 * replays.
 */
using System;
using UnityEngine;

public class MainSceneUpperMenu : MonoBehaviour {

    [SerializeField]
    private NewTrickUnlocker trickUnlocker;
    [SerializeField]
    private VideoGift videoGift;
    [SerializeField]
    private MainSceneUpperMenuAnimation animations;

    private bool isTimeToVideoGift;

    private Action refreshGUI;

    public void Init(ISessionInfo sessionInfo, bool isFirstLoading, Action refreshGUI) {
        this.refreshGUI = refreshGUI;

        animations.Init();

        trickUnlocker.Init(animations);

        videoGift.Init(sessionInfo, isFirstLoading, OnVideoAdWatched, animations);

        if(sessionInfo != null) {
            // For example, with the flag false, returning from a game sets it true and shows the
            // gift if ready; the next game sets it false again.
            PlayerPrefsAdapter.IsVideoGiftTimeInMainMenu = !PlayerPrefsAdapter.IsVideoGiftTimeInMainMenu;
        }

        if(isFirstLoading || trickUnlocker.IsTimeToNextTrickUnlock()) {
            // Because the cleared flag is stored, the next return from a game flips it back to
            // true.
            PlayerPrefsAdapter.IsVideoGiftTimeInMainMenu = false;
        }
        if(videoGift.IsReady && PlayerPrefsAdapter.IsVideoGiftTimeInMainMenu && !trickUnlocker.IsTimeToNextTrickUnlock() && !isFirstLoading) {
            videoGift.Show();
            trickUnlocker.Hide();
        } else {
            trickUnlocker.Show();
            videoGift.Hide();
        }
    }

    private void OnVideoAdWatched() {
        refreshGUI();
        trickUnlocker.Show();
        videoGift.Hide();
        animations.Enter();
    }
}
