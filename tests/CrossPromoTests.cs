/*
 * Exercises the cross-promotion flow. PlayFabManager copies promo images from the local title
 * folder into persistentDataPath, and FullScreenCustomAdsManager shows the saved image before the
 * game scene loads. Download runs the manager on its own and then resets the engine, so only the
 * saved file carries into the scene that StartScene builds. StartScene counts loads of the Game
 * scene through its registered builder.
 */
using System.IO;
using PlayFab;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.EngineHost;

public class CrossPromoTests : EngineTest
{
    static string Saved => Application.persistentDataPath + "/FullScreenSkyHopper.png";
    int loads;
    Image ad;

    static void Download()
    {
        Build(() => Set(Add<PlayFabManager>(), "Key", "GamesInfo"));
        // Four seconds of frames give the copy time to finish, and Reset then clears the objects
        // while the tests rely on the saved file staying.
        Run(4);
        EngineHost.Reset();
    }

    FullScreenCustomAdsManager StartScene()
    {
        Scenes["Game"] = () => loads++;
        FullScreenCustomAdsManager promo = null;
        Build(() => {
            Add<CustomAdsManager>();
            promo = Add<FullScreenCustomAdsManager>();
            // The promo starts at alpha 0, so the test can see it turn visible.
            promo.gameObject.AddComponent<CanvasGroup>().alpha = 0;
            var scenes = Set(Set(Add<PlayFabSceneManager>(), "fullScreenCustomAdsManager", promo), "gameSceneName", "Game");
            Set(Set(Set(promo, "adsImage", ad = Add<Image>()), "Content", new GameObject()), "playFabSceneManager", scenes);
        });
        return promo;
    }

    [Theory, InlineData("1", true), InlineData("0", false)]
    public void PlayFabManager_DownloadsChangedImagesOnly(string savedVersion, bool kept)
    {
        // A saved version of 1 is expected to keep the "old" file, and 0 to replace it with the
        // title folder's copy.
        PlayFabManager.GamesInfoJSON = "[{\"GameName\":\"SkyHopper\",\"Version\":\"" + savedVersion + "\"}]";
        File.WriteAllText(Saved, "old");
        Download();
        Assert.Equal(kept ? "old" : File.ReadAllText(PlayFabSettings.LocalTitleFolder + "/Content/Promo/FullScreenSkyHopper.png"), File.ReadAllText(Saved));
    }

    [Fact]
    public void PlayFabManager_SkipsAnImageWhoseAddressFails()
    {
        string shipped = PlayFabSettings.LocalTitleFolder, title = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(title + "/Content/Promo");
        File.Copy(shipped + "/TitleData.json", title + "/TitleData.json");
        File.Copy(shipped + "/Content/Promo/FullScreenSkyHopper.png", title + "/Content/Promo/FullScreenSkyHopper.png");
        File.WriteAllText(title + "/Content/Promo/FullScreenRemoved.png", "gone");
        PlayFabSettings.LocalTitleFolder = title;
        try
        {
            Build(() => Set(Add<PlayFabManager>(), "Key", "GamesInfo"));
            while (PlayFabManager.PlayFabContentVersion == string.Empty) Step();
            File.Delete(title + "/Content/Promo/FullScreenRemoved.png");
            Run(1);
            Assert.True(File.Exists(Saved));
        }
        finally
        {
            // The title folder is static, so it is restored even when an assert fails.
            PlayFabSettings.LocalTitleFolder = shipped;
            Directory.Delete(title, true);
        }
    }

    [Theory, InlineData(1080, 1920, 0.746f, true), InlineData(1536, 2048, 1f, false)]
    public void Promo_ShowsCroppedImage_ClickOrCloseLoadsGame(int width, int height, float crop, bool click)
    {
        Download();
        Screen.width = width;
        Screen.height = height;
        var promo = StartScene();
        Step();
        // The sprite height stays 48 while its width is cut to 64 times crop, so the 1536x2048
        // screen keeps the full width.
        Assert.Equal(64 * crop, ad.sprite.rect.width, 3);
        Assert.Equal((48f, 1f, true), (ad.sprite.rect.height, promo.GetComponent<CanvasGroup>().alpha, CustomAdsManager.IsCustomAdShowing));
        promo.StartGameOrStore();
        // A first tap does not load the game within 0.2 seconds. Only the second tap or the close
        // button loads it, and only the tap opens the store URL.
        Run(0.2f);
        Assert.Equal(0, loads);
        if (click) promo.StartGameOrStore(); else promo.OnCloseAdsClick();
        Run(0.1f);
        Assert.Equal((1, click ? "market://details?id=com.example.skyhopper" : null, false), (loads, Application.lastOpenedURL, CustomAdsManager.IsCustomAdShowing));
    }

    [Fact]
    public void Promo_WithoutImage_LoadsGameAtOnce()
    {
        StartScene();
        Run(0.1f);
        // Without a downloaded image the game loads within 0.1 seconds, and the ad never shows a
        // sprite.
        Assert.Equal((1, false), (loads, ad.gameObject.activeInHierarchy && ad.sprite != null));
    }
}
