/*
 * Builds the example's start and game scenes in code and registers each builder with
 * EngineHost.Scenes under its scene name. Each builder creates objects through Node and Add and
 * fills their private serialized fields by name with EngineHost.Set. It records every typed-name
 * button, with its click action, in one static list that outlives scene changes. Click and
 * ButtonNames consider only the buttons under the last entry of Screens. Screens lists the active
 * children of active root canvases.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part for the example: builds the start and game scenes from code, as scene loading
/// would, and keeps each scene's buttons by the name that is typed to click them.
/// </summary>
public static class ExampleScenes
{
    /// <summary>
    /// Program loads this scene first, so BuildStart is the first builder that runs.
    /// </summary>
    public const string START = "Start";
    /// <summary>
    /// Also written into PlayFabSceneManager and GameSceneDirector as gameSceneName, so the name
    /// they are given matches the builder registered here.
    /// </summary>
    public const string GAME = "Game";

    /// <summary>
    /// Each entry is (typed name, button object, click action). Names may repeat, for example the
    /// two "continue" buttons and the three overlay "back" buttons. Entries are only removed at the
    /// start of BuildGame.
    /// </summary>
    private static readonly List<Tuple<string, GameObject, Action>> buttons = new List<Tuple<string, GameObject, Action>>();

    /// <summary>
    /// Assigning by key replaces any earlier builder under the same name, so a second call changes
    /// nothing. It must run before either scene name is loaded.
    /// </summary>
    public static void Register()
    {
        EngineHost.Scenes[START] = BuildStart;
        EngineHost.Scenes[GAME] = BuildGame;
    }

    /// <summary>Clicks the first shown button of that name, as a tap on it would.</summary>
    public static bool Click(string name)
    {
        // Among duplicates, the entry registered first wins. If both "continue" buttons are shown,
        // the buttonWithoutVIP one runs; both call OnContinueButtonClick.
        var button = ShownButtons().FirstOrDefault(b => b.Item1 == name);
        if (button != null)
            button.Item3();
        // False when no shown button has that name, which lets Program report an unknown command.
        return button != null;
    }

    /// <summary>
    /// Distinct lists a repeated name such as "continue" only once.
    /// </summary>
    public static IEnumerable<string> ButtonNames { get { return ShownButtons().Select(b => b.Item1).Distinct(); } }

    /// <summary>A tap reaches only the topmost shown screen.</summary>
    private static IEnumerable<Tuple<string, GameObject, Action>> ShownButtons()
    {
        // Null when no screen is shown, which gives an empty array and so no clickable buttons.
        var top = Screens.LastOrDefault();
        // With false, only active objects are returned, and the screen itself is included. A
        // button under an inactive child such as the promo's Content is excluded.
        var shown = top == null ? new Transform[0] : top.GetComponentsInChildren<Transform>(false);
        // ToList evaluates the filter now, against the hierarchy as it is at this moment.
        return buttons.Where(b => shown.Contains(b.Item2.transform)).ToList();
    }

    /// <summary>The shown children of the shown canvases, from the bottom up: later siblings draw over
    /// earlier ones, and a later canvas over an earlier one.</summary>
    public static IEnumerable<GameObject> Screens
    {
        get
        {
            // Keeps only parentless, active objects that carry a Canvas. It then takes each one's
            // children in sibling order and drops the inactive ones. Objects built inactive, such
            // as the overlays, the popup and the continue screen, join the list only once
            // something activates them.
            return EngineHost.Objects.Where(go => go.transform.parent == null && go.activeInHierarchy && go.GetComponent<Canvas>() != null)
                .SelectMany(canvas => Enumerable.Range(0, canvas.transform.childCount).Select(i => canvas.transform.GetChild(i).gameObject))
                .Where(screen => screen.activeInHierarchy).ToList();
        }
    }

    /// <summary>
    /// Creates the start scene's managers and a full-screen promo that begins invisible. The
    /// promo's buttons stay hidden until its Content is activated.
    /// </summary>
    private static void BuildStart()
    {
        var playFab = Add<PlayFabManager>("PlayFabManager", null);
        // EngineHost.Set writes a serialized field by name, the way values saved in a scene would
        // be.
        EngineHost.Set(playFab, "Key", "GamesInfo");
        Add<SoundManager>("SoundManager", null);

        var tagManager = new GameObject("GoogleTagManager");
        // The editor-mode component is added first because GoogleTagManagerPlugin requires it and
        // reads editorValues from it off iOS builds. ReadAllText throws if the json file is not
        // next to the executable.
        tagManager.AddComponent<GoogleTagEditorMode>().jsonFile = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "GTMContainer.json")));
        tagManager.AddComponent<GoogleTagManagerPlugin>();
        // Added last, so the json asset is already assigned when Reload is called.
        tagManager.AddComponent<GTMLoaderJSON>().Reload();

        var canvas = Add<Canvas>("Canvas", null).transform;
        var adsManager = Add<CustomAdsManager>("CustomAdsManager", null);
        var fullScreen = Add<FullScreenCustomAdsManager>("FullScreenPromo", canvas);
        // Alpha 0 hides the promo while its object stays active, so it still counts as a shown
        // screen.
        fullScreen.gameObject.AddComponent<CanvasGroup>().alpha = 0;
        // Built inactive, so promo and close are not clickable until Content is activated.
        var content = Node("Content", fullScreen.transform, false);
        var sceneManager = Add<PlayFabSceneManager>("PlayFabSceneManager", null);
        // The scene manager and the promo hold references to each other. Both fields are set
        // before any button can be clicked.
        EngineHost.Set(sceneManager, "fullScreenCustomAdsManager", fullScreen);
        EngineHost.Set(sceneManager, "gameSceneName", GAME);
        EngineHost.Set(fullScreen, "customAdsManager", adsManager);
        EngineHost.Set(fullScreen, "adsImage", Add<Image>("PromoImage", content.transform));
        EngineHost.Set(fullScreen, "Content", content);
        EngineHost.Set(fullScreen, "playFabSceneManager", sceneManager);
        Button("promo", content.transform, fullScreen.StartGameOrStore);
        Button("close", content.transform, fullScreen.OnCloseAdsClick);
    }

    private static void BuildGame()
    {
        // Destroyed objects compare equal to null under Unity's equality. This drops buttons left
        // from an earlier scene, which would otherwise stay in the static list.
        buttons.RemoveAll(b => b.Item2 == null);
        var canvasGo = Node("Canvas", null, true);
        var ratioAdjuster = canvasGo.AddComponent<SceneRatioAdjuster>();
        var canvas = canvasGo.transform;

        var background = Add<MainSceneBackground>("Background", canvas);
        EngineHost.Set(background, "bg", background.gameObject.AddComponent<Image>());
        // One background colour for the main scene and one for the options scene.
        EngineHost.Set(background, "mainSceneBG", new Color(0.1f, 0.2f, 0.5f));
        EngineHost.Set(background, "OptionsSceneBG", new Color(0.2f, 0.2f, 0.2f));

        var tricks = Add<TricksDB>("TricksDB", null);
        // Only five of the eight DunkType values get entries. dunksOrder lists the same five in
        // the same order.
        EngineHost.Set(tricks, "dunkInfos", new[] { Dunk(DunkType.Windmill, "Windmill"), Dunk(DunkType.Star, "Star"), Dunk(DunkType.Twine, "Twine"), Dunk(DunkType.Tomahawk, "Tomahawk"), Dunk(DunkType.Reverse, "Reverse") });
        EngineHost.Set(tricks, "dunksOrder", new[] { DunkType.Windmill, DunkType.Star, DunkType.Twine, DunkType.Tomahawk, DunkType.Reverse });
        var characters = Add<CharactersInfoDB>("CharactersInfoDB", null);
        // Four of the eight characters, and both special characters below are among them.
        EngineHost.Set(characters, "scrollOrder", new[] { CharacterType.Lion, CharacterType.Tiger, CharacterType.Bear, CharacterType.Eagle });
        EngineHost.Set(characters, "characterForLike", CharacterType.Eagle);
        EngineHost.Set(characters, "lordsOfGravityCharacter", CharacterType.Bear);
        var dbs = Add<DBsInitializer>("DBs", null);
        // Only these two databases are listed. CharacterColorsDB, CharacterSkinsInfoDB and
        // DBProvider are not created in this scene.
        EngineHost.Set(dbs, "dbs", new DBClass[] { tricks, characters });

        var menu = Add<MainSceneController>("MainMenu", canvas);
        var menuAnimations = Add<SceneCanvasAnimationsInitializer>("MenuAnimations", menu.transform);
        // BaseCanvasAnimation requires a CanvasGroup, so adding it also gives the menu object one.
        EngineHost.Set(menuAnimations, "animations", new[] { menu.gameObject.AddComponent<BaseCanvasAnimation>() });
        var scoreAndCoins = Add<MainSceneScoreAndCoins>("ScoreAndCoins", menu.transform);
        EngineHost.Set(scoreAndCoins, "coinsValue", Label("Coins", scoreAndCoins.transform));
        EngineHost.Set(scoreAndCoins, "highScoreValue", Label("Best", scoreAndCoins.transform));
        EngineHost.Set(scoreAndCoins, "lastScoreValue", Label("LastScore", scoreAndCoins.transform));

        var upperMenu = Add<MainSceneUpperMenu>("UpperMenu", menu.transform);
        var upperAnimations = upperMenu.gameObject.AddComponent<MainSceneUpperMenuAnimation>();
        EngineHost.Set(upperAnimations, "enterAnimation", upperMenu.gameObject.AddComponent<BaseCanvasAnimation>());
        // Set returns its target, which allows chaining. The exit animation fades from 1 to 0,
        // while the enter animation keeps the defaults of 0 to 1 over 0.5 seconds.
        var exit = EngineHost.Set(upperMenu.gameObject.AddComponent<BaseCanvasAnimation>(), "startAlpha", 1);
        EngineHost.Set(upperAnimations, "exitAnimation", EngineHost.Set(exit, "endAlpha", 0));
        var popup = Add<NewTrickUnlockedPopup>("NewTrickPopup", canvas);
        // Inactive from the start, so its "ok" button is not typed until the popup is shown.
        popup.gameObject.SetActive(false);
        EngineHost.Set(popup, "trickNameSpawnPoint", Node("TrickName", popup.transform, true).transform);
        Button("ok", popup.transform, popup.OnButtonClick);
        var unlocker = Add<NewTrickUnlocker>("TrickUnlocker", upperMenu.transform);
        EngineHost.Set(unlocker, "unlockButton", Button("unlock", unlocker.transform, unlocker.OnUnlockButtonClick));
        EngineHost.Set(unlocker, "popup", popup);
        // Used when the remote list is invalid. CurrentTimeToUnlock clamps TricksUnlockedCount
        // into this list, so with 0 unlocks the wait is 5 minutes, and with 1 or more it is 30.
        EngineHost.Set(unlocker, "defaultTimesToUnlockInMinutes", new[] { 5f, 30f });
        var videoGift = Add<VideoGift>("VideoGift", upperMenu.transform);
        EngineHost.Set(videoGift, "giftValue", Label("Gift", videoGift.transform));
        Button("gift", videoGift.transform, videoGift.OnVideoGiftButtonClick);
        EngineHost.Set(upperMenu, "trickUnlocker", unlocker);
        EngineHost.Set(upperMenu, "videoGift", videoGift);
        EngineHost.Set(upperMenu, "animations", upperAnimations);

        var store = Add<StoreButtonBlink>("StoreButton", menu.transform);
        var blink = Add<ImageColorBlink>("Blink", store.transform);
        blink.gameObject.AddComponent<Image>();
        EngineHost.Set(blink, "colors", new[] { Color.white, new Color(1, 0.8f, 0) });
        EngineHost.Set(store, "blink", blink.gameObject);
        // The store click is handled by the menu controller, not by StoreButtonBlink.
        Button("store", store.transform, menu.OnStoreButtonClick);
        var start = Button("start", menu.transform, menu.OnStartButtonClick);
        var leaderboards = Button("leaderboards", menu.transform, menu.OnLeaderboardsButtonClick);
        var options = Button("options", menu.transform, menu.OnOptionsButtonClick);
        var vip = Button("vip", menu.transform, menu.OnVIPExplainButtonClick);

        var freeGift = Add<FreeGift>("FreeGift", menu.transform);
        // The handler runs first, then the score and coins panel is refreshed.
        var giftButton = Button("freegift", freeGift.transform, () => { freeGift.OnRewardButtonClick(); scoreAndCoins.Refresh(); });
        var timer = Node("Timer", freeGift.transform, true);
        EngineHost.Set(freeGift, "freeGiftValue", 50);
        // Two waits in minutes between free gifts, with a gift value of 50.
        EngineHost.Set(freeGift, "nextGiftTimeInMinutes", new[] { 60f, 240f });
        EngineHost.Set(freeGift, "buttonSkin", giftButton);
        EngineHost.Set(freeGift, "timerSkin", timer);
        EngineHost.Set(freeGift, "rewardValue", giftButton.AddComponent<Text>());
        EngineHost.Set(freeGift, "timerText", timer.AddComponent<Text>());

        var deactivator = Add<MainSceneObjectsDeactivator>("Deactivator", menu.transform);
        // The two lists differ only in scoreAndCoins, which options hides and VIP explain keeps.
        EngineHost.Set(deactivator, "objectToDeactivateInOptions", new[] { scoreAndCoins.gameObject, upperMenu.gameObject, store.gameObject, start, leaderboards, options, vip, freeGift.gameObject });
        EngineHost.Set(deactivator, "objectToDeactivateInVIPExplain", new[] { upperMenu.gameObject, store.gameObject, start, leaderboards, options, vip, freeGift.gameObject });
        EngineHost.Set(menu, "mainSceneScoreAndCoins", scoreAndCoins);
        EngineHost.Set(menu, "upperMenu", upperMenu);
        EngineHost.Set(menu, "mainSceneObjectsDeactivator", deactivator);
        EngineHost.Set(menu, "ratioAdjuster", ratioAdjuster);
        EngineHost.Set(menu, "sceneAnimations", menuAnimations);
        EngineHost.Set(menu, "storeButton", store);

        var hud = Add<HUD>("HUD", canvas);
        EngineHost.Set(hud, "coinsValue", Label("Coins", hud.transform));
        EngineHost.Set(hud, "scoreValue", Label("Score", hud.transform));

        var continueScreen = Add<ContinueSceneController>("ContinueScreen", canvas);
        // Hidden until continued play or a crash brings it up, so its buttons start out
        // unclickable.
        continueScreen.gameObject.SetActive(false);
        var sessionScore = Add<ContinueSceneSessionScore>("SessionScore", continueScreen.transform);
        EngineHost.Set(sessionScore, "coinsText", Label("Coins", sessionScore.transform));
        EngineHost.Set(sessionScore, "scoreText", Label("Score", sessionScore.transform));
        var continueAnimations = Add<SceneCanvasAnimationsInitializer>("Animations", continueScreen.transform);
        EngineHost.Set(continueAnimations, "animations", new[] { continueScreen.gameObject.AddComponent<BaseCanvasAnimation>() });
        EngineHost.Set(continueScreen, "continueSceneSessionScore", sessionScore);
        EngineHost.Set(continueScreen, "ratioAdjuster", ratioAdjuster);
        EngineHost.Set(continueScreen, "animationsInitializer", continueAnimations);
        EngineHost.Set(continueScreen, "buttonWithoutVIP", Button("continue", continueScreen.transform, continueScreen.OnContinueButtonClick));
        // Both VIP variants are registered as "continue" and both call the same handler.
        EngineHost.Set(continueScreen, "buttonWithVIP", Button("continue", continueScreen.transform, continueScreen.OnContinueButtonClick));
        Button("exit", continueScreen.transform, continueScreen.OnExitButtonClick);

        var eula = Add<EULAManager>("EULAManager", null);
        // Built inactive, so accept and read are not clickable until the holder is activated.
        var holder = Node("Licence", canvas, false);
        holder.AddComponent<Text>().text = "Accept the licence to play";
        EngineHost.Set(eula, "holder", holder);
        EngineHost.Set(eula, "eulaLink", "https://example.com/eula");
        Button("accept", holder.transform, eula.OnAcceptButtonClicked);
        Button("read", holder.transform, eula.OnReadEULAClicked);

        // Parentless and without a Canvas, so it never appears in Screens.
        var director = Add<GameSceneDirector>("Director", null);
        EngineHost.Set(director, "gameSceneName", GAME);
        EngineHost.Set(director, "dbsInitializer", dbs);
        EngineHost.Set(director, "hud", hud);
        EngineHost.Set(director, "background", background);
        EngineHost.Set(director, "mainScene", menu);
        EngineHost.Set(director, "continueScene", continueScreen);
        EngineHost.Set(director, "freeGift", freeGift);
        // A second root canvas created after the main one. It holds three overlays, all built
        // inactive, each with a "back" button that is routed to the director.
        var overlays = Add<Canvas>("OverlayCanvas", null).transform;
        EngineHost.Set(director, "optionsScene", Overlay("Options", overlays, director.OnOptionsBackButtonClick));
        EngineHost.Set(director, "vipExplainScene", Overlay("VIPExplain", overlays, director.OnVIPExplainBackButtonClick));
        EngineHost.Set(director, "storeScene", Overlay("Store", overlays, director.OnStoreBackButtonClick));
    }

    /// <summary>
    /// Builds one trick entry together with a named prefab that shows its name as Text. Set returns
    /// the DunkInfo, so the last call also returns it.
    /// </summary>
    private static DunkInfo Dunk(DunkType type, string name)
    {
        var nameObject = EngineHost.CreatePrefab(name);
        nameObject.AddComponent<Text>().text = name;
        var dunk = EngineHost.Set(new DunkInfo(), "type", type);
        EngineHost.Set(dunk, "dunkNameString", name);
        return EngineHost.Set(dunk, "dunkName", nameObject);
    }

    private static GameObject Overlay(string name, Transform canvas, Action onBack)
    {
        var overlay = Node(name, canvas, false);
        Button("back", overlay.transform, onBack);
        return overlay;
    }

    /// <summary>
    /// CustomFontText requires a Text component, so the label also gets one.
    /// </summary>
    private static CustomFontText Label(string name, Transform parent)
    {
        return Add<CustomFontText>(name, parent);
    }

    /// <summary>
    /// The object is named with a "Button" suffix, for example "startButton", but it is registered
    /// under the bare name. It has no UI Button component; clicks arrive only through this list.
    /// </summary>
    private static GameObject Button(string name, Transform parent, Action click)
    {
        var button = Node(name + "Button", parent, true);
        buttons.Add(Tuple.Create(name, button, click));
        return button;
    }

    private static GameObject Node(string name, Transform parent, bool active)
    {
        var go = new GameObject(name);
        // Passing false keeps the local transform values. A null parent makes the object a root.
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    private static T Add<T>(string name, Transform parent) where T : Component
    {
        // The new object is always active; callers deactivate it afterwards when it must start
        // hidden.
        return Node(name, parent, true).AddComponent<T>();
    }
}
