/*
 * Checks game logic classes against the engine host: the free gift timer, the mascot price
 * experiment, section statistics, the dunk and character databases, session and player scores, and
 * a singleton that outlasts a scene load. Objects are built with Add, and private fields are
 * filled through Set, which returns its target so the calls chain. Frames are driven with
 * EngineHost.Step. PlayerPrefs and PlayerData.Instance carry state from one step of a test to the
 * next, so the order of calls inside each test matters.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.EngineHost;
using static CharacterType;
using static DunkType;

public class CoreTests : EngineTest
{
    [Fact]
    public void FreeGift_CollectingGivesCoinsAndStartsNextWait()
    {
        GameObject timer = new GameObject(), button = new GameObject();
        Text reward = Add<Text>(), time = Add<Text>();
        FreeGift gift = null;
        EngineHost.Build(() => {
            gift = Set(Set(Add<FreeGift>(), "freeGiftValue", 25), "nextGiftTimeInMinutes", new float[] { 0, 90 });
            Set(Set(Set(Set(gift, "timerSkin", timer), "buttonSkin", button), "rewardValue", reward), "timerText", time);
        });
        // The first wait in the list is 0 minutes, so the test expects Init to show the button and
        // the reward value at once.
        gift.Init();
        Assert.True(button.activeSelf);
        Assert.Equal("25", reward.text);

        gift.OnRewardButtonClick();
        EngineHost.Step();
        Assert.Equal(25, PlayerData.Instance.GetCoinsCount());
        Assert.True(timer.activeSelf && !button.activeSelf);
        // The regex accepts 1:30:00 or anything down to 1:29:50, so a few seconds passing during
        // the test do not fail it.
        Assert.Matches("^1:(29:5\\d|30:00)$", time.text);

        // Seven collected gifts is past the end of the two-entry list, yet the test still expects
        // the 90-minute wait: 90 minus the 10 minutes already passed gives 1:20:00.
        PlayerPrefsAdapter.FreeGiftsCollected = 7;
        PlayerPrefsAdapter.DailyGiftCollectedTime = DateTime.UtcNow.AddMinutes(-10);
        gift.Init();
        Assert.Matches("^1:(19:5\\d|20:00)$", time.text);
    }

    [Theory]
    [InlineData("", 0, null, "20-80-200")]
    [InlineData("a-b:1;x", 0, null, "20-80-200")]
    [InlineData("40-100-300:0;50-120-400:100", 0, null, "50-120-400")]
    [InlineData("50-120-400:100", 10, null, "20-80-200")]
    [InlineData("50-120-400:100", 0, "1-2-3", "1-2-3")]
    public void MascotPriceExperiment_PicksSavesAndReloadsPrices(string remote, int score, string saved, string expected)
    {
        // Case by case: an empty or unparsable remote value falls back to 20-80-200, and the 0/100
        // split must give 50-120-400. A session score of 10 keeps the default, and a value already
        // saved wins over the remote one. The result is written back under MASCOT_PRICE_EXPERIMENT
        // each time.
        if (saved != null) PlayerPrefs.SetString("MASCOT_PRICE_EXPERIMENT", saved);
        RemoteValuesTests.Remote("MascotPriceExperiment", remote);
        PlayerData.Instance.AddSessionScore(score);
        Assert.Equal(expected, string.Join("-", Add<MascotPriceExperiment>().Variation));
        Assert.Equal(expected, PlayerPrefs.GetString("MASCOT_PRICE_EXPERIMENT"));
    }

    [Fact]
    public void SectionsAnalytic_CountsSavesAndPrints()
    {
        // Saved entries read name-entered-kills. The print is expected to drop section_99, and
        // section_2 goes from 3 entries to 4 while its 4 kills stay.
        PlayerPrefs.SetString("sectionStatistics", "section_99-1-1;section_2-3-4");
        Section s2 = Set(Add<Section>(), "sectionName", SectionName.section_2);
        Section s3 = Set(Add<Section>(), "sectionName", SectionName.section_3);
        SectionsAnalytic analytic = new SectionsAnalytic();
        analytic.EnterTo(s2);
        analytic.EnterTo(s3);
        // CrashAt counts a kill, so section_3, entered once here, ends at 1-1.
        analytic.CrashAt(s3);

        Text text = Add<Text>();
        EngineHost.Build(() => Set(Add<SectionsAnalyticPrinter>(), "text", text));
        string nl = Environment.NewLine;
        Assert.Equal("SectionName-EnteredTimes-Kills" + nl + "section_2-4-4" + nl + "section_3-1-1" + nl, text.text);
    }

    [Fact]
    public void TricksDB_FollowsPlayerUnlocks()
    {
        DunkType[] order = { Windmill, Tomahawk, Star, Reverse };
        TricksDB db = Set(Add<TricksDB>(), "dunksOrder", order);
        Set(db, "dunkInfos", Array.ConvertAll(order, t => Set(new DunkInfo(), "type", t)));
        db.Init();

        // Tomahawk coming first means Windmill is expected to count as unlocked from the start,
        // and the jump from Tomahawk to Reverse means Star does too.
        Assert.Equal(Tomahawk, ((DunkInfo)db.GetFirstNotUnlockedTrick()).Type);
        PlayerData.Instance.UnlockDunk(Tomahawk);
        Assert.Equal(Reverse, ((DunkInfo)db.GetFirstNotUnlockedTrick()).Type);
        PlayerData.Instance.UnlockDunk(Reverse);
        Assert.Null(db.GetFirstNotUnlockedTrick());
        // Backflip is not in dunksOrder and is dropped, while both Stars are kept, so duplicates
        // pass through.
        Assert.Equal(new[] { Star, Star }, db.GetOnlyAvailableDunks(new List<DunkType> { Backflip, Star, Star }));
    }

    /// <summary>Like mascot Eagle, gravity mascot Shark, Wolf sold for 30 dunks.</summary>
    internal static CharactersInfoDB Characters(bool useRemoteOrder, params CharacterType[] order)
    {
        // CharacterForDunks is a private nested type, so the one-element array holding Wolf at 30
        // dunks is built by reflection.
        Type type = typeof(CharactersInfoDB).GetNestedType("CharacterForDunks", BindingFlags.NonPublic);
        Array forDunks = Array.CreateInstance(type, 1);
        forDunks.SetValue(Set(Set(Activator.CreateInstance(type), "character", Wolf), "neededDunks", 30), 0);
        CharactersInfoDB db = Set(Set(Add<CharactersInfoDB>(), "useRemoteOrder", useRemoteOrder), "scrollOrder", order);
        Set(Set(db, "characterForLike", Eagle), "lordsOfGravityCharacter", Shark);
        Set(db, "charactersForTotalDunks", forDunks).Init();
        return db;
    }

    [Fact]
    public void CharactersInfoDB_FollowsPlayerUnlocks()
    {
        CharactersInfoDB db = Characters(false, Lion, Tiger, Bear, Eagle, Shark, Wolf);
        // Lion is unlocked at the start, and Eagle, Shark and Wolf are tied to likes, gravity and
        // dunks, so only Tiger and Bear are expected in the prize machine.
        Assert.Equal(new[] { Tiger, Bear }, db.GetCharacterAvailableInPrizeMachine());
        Assert.Equal(new[] { 30, 0 }, new[] { db.GetCharacterPriceInDunksFor(Wolf), db.GetCharacterPriceInDunksFor(Tiger) });
        Assert.False(db.IsCharacterAvailable(Wolf));
        Assert.Equal(1, db.GetUnlockedCharactersCount());
        PlayerPrefs.SetInt("CHARACTER_UNLOCKED_Tiger", 1);
        Assert.False(db.AreAllCharactersFromPrizeMachineUnlocked());
        PlayerPrefs.SetInt("CHARACTER_UNLOCKED_Bear", 1);
        // Wolf turns available right after Bear, the last prize-machine mascot, is unlocked, even
        // with no dunks done.
        Assert.True(db.AreAllCharactersFromPrizeMachineUnlocked() && db.IsCharacterAvailable(Wolf) && !db.AreAllCharactersUnlocked());
        Assert.Equal(3, db.GetUnlockedCharactersCount());
    }

    [Fact]
    public void SessionInfo_AndPlayerDataScores()
    {
        ISessionInfo announced = null;
        Action<ISessionInfo> listener = s => announced = s;
        SessionInfo.OnSessionDataChanged += listener;
        SessionInfo session = new SessionInfo();
        session.AddCoins(3);
        session.AddScore(40);
        // The event is static, so the listener is removed before any assert and a failure cannot
        // leave it attached for later tests.
        SessionInfo.OnSessionDataChanged -= listener;
        Assert.Equal(40, announced.SessionScore);

        PlayerData data = PlayerData.Instance;
        data.AddSessionScore(40);
        data.AddSessionScore(25);
        // The 3 coins come from session.AddCoins above, so session coins reach PlayerData. The
        // record keeps the higher of 40 and 25, while the total sums them to 65.
        Assert.Equal(new[] { 3, 40, 65 }, new[] { data.GetCoinsCount(), data.GetRecordScore(), data.GetTotalScore() });
    }

    [Fact]
    public void Singleton_KeptAcrossLoads_SoundManagerMutesMusic()
    {
        SoundManager sound = SoundManager.Instance;
        sound.MuteMusicWhenMinimised();
        // An empty builder is enough, since the load only has to happen before the singleton and
        // its muted AudioSource are checked.
        EngineHost.Scenes["next"] = () => { };
        UnityEngine.SceneManagement.SceneManager.LoadScene("next");
        EngineHost.Step();
        Assert.Same(sound, SoundManager.Instance);
        Assert.True(sound.GetComponent<AudioSource>().mute);
        sound.UnmuteMusicWhenMaximised();
        Assert.False(sound.GetComponent<AudioSource>().mute);
    }
}
