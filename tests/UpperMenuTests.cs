using System;
using System.Linq;
using CrimsonPlugins;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.EngineHost;

/// <summary>
/// Tests for the upper menu, which shows either the trick unlocker or the video gift. Each test
/// builds a fresh scene through the constructor and drives it with Run.
/// </summary>
public class UpperMenuTests : EngineTest
{
    readonly MainSceneUpperMenu menu;
    readonly NewTrickUnlocker unlocker;
    readonly VideoGift gift;
    readonly NewTrickUnlockedPopup popup;
    readonly GameObject button;
    readonly BaseCanvasAnimation enter;
    /// <summary>
    /// Counts calls of the redraw callback that VideoGift_WatchedAddsSessionCoinsAndRedraws passes
    /// to Init.
    /// </summary>
    int redrawn;

    public UpperMenuTests()
    {
        // Windmill comes first in the order, so Unlock_ShowsTrickNameAndOkBringsMenuBack expects
        // Tomahawk to be the trick unlocked next.
        var order = new[] { DunkType.Windmill, DunkType.Tomahawk };
        var db = Set(Add<TricksDB>(), "dunksOrder", order);
        Set(db, "dunkInfos", Array.ConvertAll(order, t => Set(Set(new DunkInfo(), "type", t), "dunkName", CreatePrefab(t + "Name"))));
        db.Init();
        button = new GameObject();
        enter = Add<BaseCanvasAnimation>();
        // The exit animation sits on the same object as the enter one, so Alpha sees both fades: 1
        // to 0 on exit and back to 1 on enter.
        var exit = Set(Set(enter.gameObject.AddComponent<BaseCanvasAnimation>(), "startAlpha", 1), "endAlpha", 0);
        var animations = Set(Set(Add<MainSceneUpperMenuAnimation>(), "enterAnimation", enter), "exitAnimation", exit);
        popup = Add<NewTrickUnlockedPopup>();
        Set(popup, "trickNameSpawnPoint", popup.transform);
        popup.gameObject.SetActive(false);
        // The theory cases with 10 and 61 minutes ago fall on either side of the 60 minute entry.
        unlocker = Set(Set(Set(Add<NewTrickUnlocker>(), "unlockButton", button), "popup", popup), "defaultTimesToUnlockInMinutes", new float[] { 0, 60 });
        gift = Add<VideoGift>();
        Set(gift, "giftValue", gift.gameObject.AddComponent<CustomFontText>());
        menu = Set(Set(Set(Add<MainSceneUpperMenu>(), "trickUnlocker", unlocker), "videoGift", gift), "animations", animations);
    }

    float Alpha => enter.GetComponent<CanvasGroup>().alpha;
    /// <summary>
    /// Encodes what is visible. For example, "T!" means the unlocker is shown with its unlock
    /// button, and "" means nothing is shown.
    /// </summary>
    string Slot() => (unlocker.gameObject.activeSelf ? "T" : "") + (button.activeSelf ? "!" : "") + (gift.gameObject.activeSelf ? "G" : "");

    static SessionInfo Session(int coins)
    {
        var session = new SessionInfo();
        session.AddCoins(coins);
        return session;
    }

    [Theory]
    [InlineData(5, 10, "T|G|T|G")]
    [InlineData(0, 10, "T|T|T|T")]
    [InlineData(5, 61, "T!|T!|T!|T!")]
    public void Slot_TrickFirstThenAlternatesUnlessTrickDue(int coins, int minutesAgo, string expected)
    {
        PlayerPrefsAdapter.TricksUnlockedCount = 1;
        PlayerPrefsAdapter.LastTrickUnlockTime = DateTime.UtcNow.AddMinutes(-minutesAgo);
        var session = Session(coins);
        // Calls Init four times. Only the first call passes a null session and a true flag, and
        // each call records the slot shown.
        Assert.Equal(expected, string.Join("|", Enumerable.Range(0, 4).Select(i => {
            menu.Init(i == 0 ? null : session, i == 0, () => { });
            return Slot();
        })));
    }

    [Fact]
    public void Unlock_ShowsTrickNameAndOkBringsMenuBack()
    {
        menu.Init(null, true, () => { });
        unlocker.OnUnlockButtonClick();
        Run(1);
        // After one second, Tomahawk is unlocked, the menu has faded to alpha 0 and the popup is
        // open.
        Assert.Equal((true, 1, "T", 0f, true), (PlayerData.Instance.IsDunkUnlocked(DunkType.Tomahawk), PlayerPrefsAdapter.TricksUnlockedCount, Slot(), Alpha, popup.gameObject.activeSelf));
        Assert.Equal("TomahawkName(Clone)", popup.transform.GetChild(0).name);
        popup.OnButtonClick();
        Run(1);
        Assert.Equal((1f, false), (Alpha, popup.gameObject.activeSelf));
    }

    [Theory, InlineData(true, 10, "T"), InlineData(false, 5, "G")]
    public void VideoGift_WatchedAddsSessionCoinsAndRedraws(bool watched, int coins, string slot)
    {
        PlayerPrefsAdapter.TricksUnlockedCount = 1;
        PlayerPrefsAdapter.LastTrickUnlockTime = DateTime.UtcNow;
        menu.Init(Session(5), false, () => redrawn++);
        // Init with a five coin session shows the gift, with 5 as its value.
        Assert.Equal("G5", Slot() + gift.GetComponent<Text>().text);
        AdAdapter.GetInstance().FullyWatched = watched;
        gift.OnVideoGiftButtonClick();
        Run(1.5f);
        // A fully watched video doubles the coins to 10, calls the redraw callback once and
        // returns the slot to the trick. Otherwise the coins stay at 5.
        Assert.Equal((coins, watched ? 1 : 0, slot, 1f), (PlayerData.Instance.GetCoinsCount(), redrawn, Slot(), Alpha));
    }
}
