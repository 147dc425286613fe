/*
 * Drives the example scenes end to end through button clicks and the director's crash calls,
 * checking which screens show and what their texts read. StartApp registers the scenes, loads the
 * start scene and runs a second of frames before looking up the GameSceneDirector. Screen reads an
 * active object's visible Text children as name:text pairs joined by semicolons. Click reports
 * whether a button was reached, which shows that a covering screen blocks taps.
 */
using System.Linq;
using CrimsonPlugins;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The game scene as the example builds it, driven by its buttons and the play's calls.
/// </summary>
public class DirectorTests : EngineTest
{
    private static GameSceneDirector StartApp()
    {
        ExampleScenes.Register();
        SceneManager.LoadScene(ExampleScenes.START);
        EngineHost.Run(1);
        return Object.FindObjectOfType<GameSceneDirector>();
    }

    /// <summary>The texts of a shown screen, or null when it is hidden.</summary>
    private static string Screen(string name)
    {
        // An active screen with no visible Text gives an empty string, which the options check
        // relies on.
        var screen = EngineHost.Objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        return screen == null ? null : string.Join(";", screen.GetComponentsInChildren<Text>(false).Select(t => t.name + ":" + t.text));
    }

    [Fact]
    public void PlaysASessionAndComesBackToTheMenuWithItsScore()
    {
        var director = StartApp();
        Assert.NotNull(Screen("Licence"));
        Assert.True(ExampleScenes.Click("accept"));
        Assert.Null(Screen("Licence"));
        Assert.True(RankingCloudAdapter.Instance.p_rankingInstance.p_IsAuthenticated);

        ExampleScenes.Click("start");
        Assert.Null(Screen("MainMenu"));
        director.Session.AddScore(7);
        director.Session.AddCoins(2);
        Assert.Equal("Coins:2;Score:7", Screen("HUD"));

        director.OnPlayerCrashed();
        Assert.Null(Screen("HUD"));
        Assert.Equal("Coins:2;Score:7", Screen("ContinueScreen"));
        ExampleScenes.Click("continue");
        Assert.NotNull(Screen("HUD"));

        director.OnPlayerCrashed();
        ExampleScenes.Click("exit");
        // The scene load after exit needs a second of frames before the menu shows the best and
        // last scores.
        EngineHost.Run(1);
        Assert.Contains("Best:BEST: 7;LastScore:7", Screen("MainMenu"));
        Assert.Equal(7, Singleton<PlayerData>.Instance.GetTotalScore());

        ExampleScenes.Click("options");
        // With options open, the main menu object stays active but shows no text.
        Assert.Equal("", Screen("MainMenu"));
        Assert.True(ExampleScenes.Click("back"));
        Assert.Contains("BEST: 7", Screen("MainMenu"));

        // The licence acceptance outlasts Reset, so a new start skips the licence screen.
        EngineHost.Reset();
        StartApp();
        Assert.Null(Screen("Licence"));
    }

    [Fact]
    public void TapsReachOnlyTheTopmostScreenAndTheFreeGiftShowsAtOnce()
    {
        StartApp();
        // The licence covers the menu, so start cannot be reached until the licence is accepted.
        Assert.False(ExampleScenes.Click("start"));
        Assert.True(ExampleScenes.Click("accept"));
        Assert.True(ExampleScenes.Click("store"));
        Assert.Equal(new[] { "back" }, ExampleScenes.ButtonNames);
        Assert.True(ExampleScenes.Click("back"));

        Assert.True(ExampleScenes.Click("freegift"));
        // The free gift is collected on the first tap, giving 50 coins at once.
        Assert.StartsWith("Coins:50;", Screen("MainMenu"));
    }

    [Theory]
    [InlineData(false, true, "HUD")]
    [InlineData(false, false, "MainMenu")]
    [InlineData(true, false, "HUD")]
    public void ContinueShowsTheAdUnlessVIP(bool vip, bool adWatched, string shownAfter)
    {
        // Cases: a non-VIP player who watches the whole ad continues in the HUD, one who does not
        // is sent back to the main menu, and a VIP continues with no ad watched.
        Billing.PurchaseStore.SetPurchased(VIP.PRODUCT_ID, vip);
        AdAdapter.GetInstance().FullyWatched = adWatched;
        var director = StartApp();
        ExampleScenes.Click("accept");
        ExampleScenes.Click("start");
        director.OnPlayerCrashed();
        ExampleScenes.Click("continue");
        EngineHost.Run(1);
        Assert.NotNull(Screen(shownAfter));
        // In every case the music must be unmuted after continuing.
        Assert.False(Singleton<SoundManager>.Instance.GetComponent<AudioSource>().mute);
    }
}
