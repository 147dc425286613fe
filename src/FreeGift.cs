/*
 * Runs a free coin gift with a cooldown per step. Each collection adds coins, stores the time and
 * raises the collected count. That count picks the wait from nextGiftTimeInMinutes, clamped so the
 * last entry repeats. Update calls Refresh every frame, which shows the claim button when the wait
 * is over and a countdown otherwise.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class FreeGift : MonoBehaviour {

    [SerializeField]
    private int freeGiftValue;
    [SerializeField]
    private float[] nextGiftTimeInMinutes;
    [SerializeField]
    private GameObject timerSkin;
    [SerializeField]
    private GameObject buttonSkin;
    [SerializeField]
    private Text rewardValue;
    [SerializeField]
    private Text timerText;

    private int currentTimeIndex;
    private DateTime lastGiftCollectedTime;

    private float CurrentTimeToGift { get { return nextGiftTimeInMinutes[currentTimeIndex]; } }

    public void Init() {
        lastGiftCollectedTime = PlayerPrefsAdapter.DailyGiftCollectedTime;
        // For example, with 3 entries and 5 gifts collected, the index is clamped to 2.
        currentTimeIndex = Mathf.Clamp(PlayerPrefsAdapter.FreeGiftsCollected, 0, nextGiftTimeInMinutes.Length - 1);

        Refresh();
    }

    public void OnRewardButtonClick() {
        Singleton<PlayerData>.Instance.AddCoins(freeGiftValue);
        PlayerPrefsAdapter.DailyGiftCollectedTime = DateTime.UtcNow;
        PlayerPrefsAdapter.FreeGiftsCollected++;

        // Reloading from PlayerPrefsAdapter makes the next cooldown apply at once.
        Init();
    }

    private void Update() {
        Refresh();
    }

    private void Refresh() {
        if(IsFreeGiftAvailable()) {
            buttonSkin.SetActive(true);
            timerSkin.SetActive(false);
            RefreshButtonSkin();
        } else {
            buttonSkin.SetActive(false);
            timerSkin.SetActive(true);
            RefreshTimer();
        }
    }

    private bool IsFreeGiftAvailable() {
        // The gift is available once the minutes elapsed since the last collection reach the
        // current cooldown.
        return (DateTime.UtcNow - lastGiftCollectedTime).TotalMinutes >= CurrentTimeToGift;
    }

    private void RefreshButtonSkin() {
        rewardValue.text = freeGiftValue.ToString();
    }

    private void RefreshTimer() {
        var timeString = GetTimeLeft();
        timerText.text = timeString;
    }

    private string GetTimeLeft() {
        var toCollectDate = lastGiftCollectedTime - DateTime.UtcNow;
        // Time left is last collection plus cooldown minus now: with a 90-minute cooldown
        // collected 30 minutes ago, that is 60 minutes.
        toCollectDate = toCollectDate.Add(TimeSpan.FromMinutes(CurrentTimeToGift));
        var stringBuilder = new StringBuilder();
        // The result is shown as H:MM:SS, so 60 minutes appears as 1:00:00.
        stringBuilder.AppendFormat("{0}:{1:00}:{2:00}", toCollectDate.Hours, toCollectDate.Minutes, toCollectDate.Seconds);
        return stringBuilder.ToString();
    }
}
