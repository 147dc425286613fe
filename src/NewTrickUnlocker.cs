using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unlocks the next trick once its wait since the last unlock has passed. Each unlock moves to the
/// next wait in the remote list, and the last wait repeats.
/// </summary>
public class NewTrickUnlocker : MonoBehaviour {

    [SerializeField]
    private GameObject unlockButton;
    [SerializeField]
    private NewTrickUnlockedPopup popup;
    [SerializeField]
    private List<float> defaultTimesToUnlockInMinutes;

    private List<float> timesToUnlockInMinutes;
    private MainSceneUpperMenuAnimation animations;

    private float CurrentTimeToUnlock { get { return timesToUnlockInMinutes[Mathf.Clamp(PlayerPrefsAdapter.TricksUnlockedCount, 0, timesToUnlockInMinutes.Count - 1)]; } }

    public void Init(MainSceneUpperMenuAnimation animations) {
        this.animations = animations;

        // The serialized waits are used when the remote list is missing or broken.
        var remoteTimes = new RemoteTimesToUnlockDunk();
        timesToUnlockInMinutes = remoteTimes.IsValid ? remoteTimes.Data : defaultTimesToUnlockInMinutes;

        popup.Init(OnPopupButtonClick);
        Refresh();
    }

    public bool IsTimeToNextTrickUnlock() {
        return TricksDB.Instance.GetFirstNotUnlockedTrick() != null && (DateTime.UtcNow - PlayerPrefsAdapter.LastTrickUnlockTime).TotalMinutes >= CurrentTimeToUnlock;
    }

    public void Show() {
        Refresh();
        this.gameObject.SetActive(true);
    }

    public void Hide() {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// The trick is unlocked at once; the popup shows it when the menu's exit animation ends.
    /// </summary>
    public void OnUnlockButtonClick() {
        var trick = (DunkInfo)TricksDB.Instance.GetFirstNotUnlockedTrick();
        Singleton<PlayerData>.Instance.UnlockDunk(trick.Type);
        PlayerPrefsAdapter.LastTrickUnlockTime = DateTime.UtcNow;
        PlayerPrefsAdapter.TricksUnlockedCount++;
        Refresh();

        animations.Exit(() => popup.Display(trick));
    }

    private void OnPopupButtonClick() {
        animations.Enter();
    }

    private void Refresh() {
        unlockButton.SetActive(IsTimeToNextTrickUnlock());
    }
}
