using System;
using CrimsonPlugins;
using UnityEngine;

/// <summary>
/// Offers the coins of the session that just ended again for watching a rewarded video.
/// </summary>
public class VideoGift : MonoBehaviour {

    [SerializeField]
    private CustomFontText giftValue;

    private int gift;
    private Action onVideoAdWatched;
    private MainSceneUpperMenuAnimation animations;

    public bool IsReady { get { return gift > 0; } }

    public void Init(ISessionInfo sessionInfo, bool isFirstLoading, Action onVideoAdWatched, MainSceneUpperMenuAnimation animations) {
        this.onVideoAdWatched = onVideoAdWatched;
        this.animations = animations;

        gift = !isFirstLoading && sessionInfo != null ? sessionInfo.SessionCoins : 0;
        giftValue.prop.textValue = gift.ToString();
        giftValue.Refresh();
    }

    public void Show() {
        this.gameObject.SetActive(true);
    }

    public void Hide() {
        this.gameObject.SetActive(false);
    }

    public void OnVideoGiftButtonClick() {
        animations.Exit(ShowVideoAd);
    }

    private void ShowVideoAd() {
        // Music is muted here and unmuted in OnVideoAdClosed; those two calls must stay paired.
        SoundManager.Instance.MuteMusicWhenMinimised();
        AdAdapter.GetInstance().ShowRewardAds(null, OnVideoAdClosed);
    }

    /// <summary>
    /// A skipped video brings the menu back with the gift still there.
    /// </summary>
    private void OnVideoAdClosed(bool wasFullyAdWatched) {
        SoundManager.Instance.UnmuteMusicWhenMaximised();

        if(wasFullyAdWatched) {
            Singleton<PlayerData>.Instance.AddCoins(gift);
            gift = 0;
            onVideoAdWatched();
        } else {
            animations.Enter();
        }
    }
}
