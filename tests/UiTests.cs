/*
 * Checks the UI components one by one against the engine host's clock: texts and shadows, colour
 * blinks, sprite loops, curve-driven motion, background placement, canvas fade chains, the
 * dunk-unlocked celebration, canvas-scaled image lean, the store button blink and debug-only
 * objects. Components are wired through Set and advanced with Step, one frame at a time, or Run, a
 * span of seconds. The asserts sample state between those calls. Shown and Alpha read the Text and
 * CanvasGroup on a component's object.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.EngineHost;

public class UiTests : EngineTest
{
    static string Shown(Component t) => t.GetComponent<Text>().text;
    static float Alpha(Component c) => c.GetComponent<CanvasGroup>().alpha;
    /// <summary>
    /// Fade nests the given animations under a new BaseCanvasAnimation, and the scene test expects
    /// them to run after it.
    /// </summary>
    static BaseCanvasAnimation Fade(params BaseCanvasAnimation[] children) => Set(Add<BaseCanvasAnimation>(), "childAnimations", children);

    [Fact]
    public void Texts_ShadowPairAndContinueScore()
    {
        CustomFontText a = Add<CustomFontText>(), b = Add<CustomFontText>(), coins = Add<CustomFontText>(), score = Add<CustomFontText>();
        var pair = Set(Set(Add<CustomTextWithShadow>(), "text", a), "shadow", b);
        pair.SetText("GO");
        var session = new SessionInfo();
        session.AddScore(40);
        Set(Set(Add<ContinueSceneSessionScore>(), "coinsText", coins), "scoreText", score).Init(session);
        // The shadow gets the same text as the main label, and the continue screen shows 0 coins
        // and the 40 score.
        Assert.Equal("GO GO 0 40", string.Join(" ", Shown(a), Shown(b), Shown(coins), Shown(score)));
    }

    [Fact]
    public void Blinks_StepThroughColours()
    {
        Color[] colors = { Color.red, Color.blue };
        var label = Add<CustomFontText>();
        var image = Add<Image>();
        Build(() => {
            Set(Set(Add<CustomFontBlink>(), "targets", new[] { label }), "colors", colors);
            Set(image.gameObject.AddComponent<ImageColorBlink>(), "colors", colors);
        });
        // Every 0.5 seconds both targets move to the next colour and wrap around, giving red,
        // blue, red.
        foreach (int i in new[] { 0, 1, 0 }) {
            Assert.Equal((colors[i], colors[i]), (label.GetComponent<Text>().color, image.color));
            Run(0.5f);
        }
    }

    [Fact]
    public void GifAnimation_LoopsItsSprites()
    {
        Sprite[] sprites = { Sprite.Create(null, new Rect(), new Vector2()), Sprite.Create(null, new Rect(), new Vector2()) };
        var image = Add<Image>();
        Build(() => Set(image.gameObject.AddComponent<GifAnimation>(), "sprites", sprites));
        foreach (int i in new[] { 0, 1, 0 }) {
            Assert.Same(sprites[i], image.sprite);
            // A 0.07-second frame is enough to move to the next sprite, and the list loops back to
            // the first.
            Step(0.07f);
        }
    }

    [Fact]
    public void MessageAnimator_MovesAlongItsCurveThenBack()
    {
        var msg = Add<MessageAnimator>();
        msg.animCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 100));
        msg.msgTr = msg.transform;
        Run(1.5f);
        // At 1.5 seconds x is expected between 40 and 60 on a curve rising to 100 in one second.
        // One second later it is back at 0.
        Assert.InRange(msg.transform.localPosition.x, 40, 60);
        Run(1);
        Assert.Equal(0, msg.transform.localPosition.x);
    }

    [Fact]
    public void Background_TwoPlacements()
    {
        var parent = new GameObject().transform;
        // The plain Image is the first child, so the background starts at sibling index 1.
        Add<Image>(null, parent);
        var bg = Add<MainSceneBackground>(null, parent);
        var image = Set(bg, "bg", bg.gameObject.AddComponent<Image>()).GetComponent<Image>();
        Set(Set(bg, "mainSceneBG", Color.red), "OptionsSceneBG", Color.blue).SetAsMainSceneBG();
        // The main scene placement moves the background to the front and paints it red, and the
        // options placement moves it back to last and paints it blue.
        Assert.Equal((0, Color.red), (bg.transform.GetSiblingIndex(), image.color));
        bg.SetAsOptionsSceneBG();
        Assert.Equal((1, Color.blue), (bg.transform.GetSiblingIndex(), image.color));
    }

    [Fact]
    public void SceneAnimations_RootThenChildOrEndState()
    {
        var child = Fade();
        var root = Fade(child);
        var scene = Set(Add<SceneCanvasAnimationsInitializer>(), "animations", new[] { root });
        scene.Init(true);
        // Init(true) hides both at alpha 0, and Init(false) jumps both to their end state of alpha
        // 1, so the sums are 0 and 2.
        Assert.Equal(0, Alpha(root) + Alpha(child));
        scene.StartAnimations();
        Run(0.6f);
        // At 0.6 seconds the child is expected only part way in, with an alpha between 0.01 and
        // 0.5.
        Assert.InRange(Alpha(child), 0.01f, 0.5f);
        scene.Init(false);
        Assert.Equal(2, Alpha(root) + Alpha(child));
    }

    [Fact]
    public void UpperMenuAnimation_ExitCallsBackOnceItEnds()
    {
        var menu = Set(Set(Add<MainSceneUpperMenuAnimation>(), "enterAnimation", Fade()), "exitAnimation", Fade());
        menu.Init();
        int ended = 0;
        menu.Exit(() => ended++);
        // The callback waits for the exit animation to end: it has not run at 0.4 seconds and has
        // run once by 1.4.
        Run(0.4f);
        Assert.Equal(0, ended);
        Run(1);
        Assert.Equal(1, ended);
    }

    [Fact]
    public void DunkUnlocked_NameConfettiPlayFade()
    {
        var canvas = Add<Canvas>().transform;
        var confetti = Add<ConfettiAnimation>(null, canvas);
        var prefab = CreatePrefab("Bit");
        prefab.AddComponent<Image>();
        // SpawnRect is a private nested type, so the one instance is made by reflection and each
        // of its fields is set to the canvas transform.
        var type = typeof(ConfettiAnimation).GetNestedType("SpawnRect", BindingFlags.NonPublic);
        var rects = Array.CreateInstance(type, 1);
        rects.SetValue(Activator.CreateInstance(type), 0);
        foreach (var field in type.GetFields())
            field.SetValue(rects.GetValue(0), canvas);
        Set(Set(Set(Set(confetti, "ammount", 5), "prefabs", new[] { prefab }), "colors", new[] { Color.red }), "spawnRects", rects);
        var name = Add<CustomFontText>();
        var play = Add<CanvasGroup>();
        var dunk = Set(Set(Set(Add<DunkUnlockedAnimation>(), "texts", new[] { name }), "confettiAnimation", confetti), "playButton", play);
        dunk.RunAnimation("Tomahawk");
        // Five confetti pieces are spawned under the confetti object, and the play button starts
        // transparent and reaches alpha 1 within two seconds.
        Assert.Equal(("Tomahawk", 5, 0f), (Shown(name), confetti.transform.childCount, play.alpha));
        Run(2);
        Assert.Equal(1, play.alpha);
    }

    [Theory, InlineData(540, 960, 0.5f), InlineData(1080, 1440, 0.75f)]
    public void ImageLean_ScaledByCanvasAndStoredBack(int width, int height, float scale)
    {
        Screen.width = width;
        Screen.height = height;
        var def = Set(Set(new ImageLeanDefinition(), "leanFactor", new Vector2(2, 1)), "material", new Material());
        Set(Add<DBProvider>(), "imageLeanDefinitions", new[] { def }).Init();
        var canvas = Add<SceneRatioAdjuster>();
        canvas.Init();
        var lean = Add<ImageLean>(null, canvas.transform);
        lean.gameObject.AddComponent<Image>();
        Step();
        Material m = lean.GetComponent<Image>().material;
        // _LeanX is expected to be leanFactor.x times 0.44875 divided by the canvas scale. The
        // 540x960 screen gives a scale of 0.5 and the 1080x1440 screen gives 0.75.
        float k = 0.44875f / scale;
        Assert.Equal(2 * k, m.GetFloat("_LeanX"), 4);
        m.SetFloat("_LeanX", 3 * k);
        // SetDefinitionLean reverses that, so a _LeanX of 3k is stored back as a factor of 3.
        lean.SetDefinitionLean();
        Assert.Equal(3, def.LeanFactor.x, 4);
    }

    [Fact]
    public void StoreButton_BlinksWhileCoinsCoverNextMascot()
    {
        PlayerPrefs.SetString("MASCOT_PRICE_EXPERIMENT", "20-80");
        var db = Set(Add<CharactersInfoDB>(), "useRemoteOrder", false);
        Set(db, "scrollOrder", new[] { CharacterType.Lion, CharacterType.Tiger, CharacterType.Bear, CharacterType.Eagle }).Init();
        var blink = new GameObject();
        var store = Set(Add<StoreButtonBlink>(), "blink", blink);
        string seen = "";
        // Coins build up as 10, 20, 20, 80, 80, 80. Ten does not cover Tiger's 20, while 20 does.
        // After Tiger the next price is 80, reached by adding 60. With Bear unlocked the 80 coins
        // still cover the next mascot, and once Eagle is unlocked nothing is left to buy. An empty
        // unlock writes a key no mascot uses.
        foreach (var (coins, unlock) in new[] { (10, ""), (10, ""), (0, "Tiger"), (60, ""), (0, "Bear"), (0, "Eagle") }) {
            PlayerData.Instance.AddCoins(coins);
            PlayerPrefs.SetInt("CHARACTER_UNLOCKED_" + unlock, 1);
            store.Refresh();
            seen += blink.activeSelf ? 1 : 0;
        }
        Assert.Equal("010110", seen);
    }

    [Fact]
    public void GTMTest_ShowsItsLabel()
    {
        var label = Add<Text>();
        // Both the component and its object start off, so the test sees GTMTest switch each on.
        label.enabled = false;
        label.gameObject.SetActive(false);
        Add<GTMTest>().text = label;
        Step();
        Assert.True(label.enabled && label.gameObject.activeSelf);
    }

    [Theory, InlineData(false), InlineData(true)]
    public void DebugMode_RemovedOutsideDebugBuild(bool debugBuild)
    {
        Debug.isDebugBuild = debugBuild;
        var go = Add<DebugMode>().gameObject;
        Step();
        // Outside a debug build the object is destroyed within one frame, and the engine's
        // equality treats a destroyed object as null.
        Assert.Equal(debugBuild, go != null);
    }

    [Fact]
    public void AlwaysAvailableOffer_IsAvailable() => Assert.True(new AlwaysAvailableOffer().IsAvailable);
}
