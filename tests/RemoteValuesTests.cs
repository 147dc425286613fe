/*
 * Checks how remote configuration values are read, either injected one key at a time into the
 * editor-mode values of the Google Tag Manager plugin or loaded from a container JSON by
 * GTMLoaderJSON. Each remote parser class reads those values when it is constructed and reports
 * IsValid and its Data. The tests cover the JSON layout, the shipped container, broken values, the
 * locale and the character order taken from remote values.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static UnityEngine.EngineHost;
using static CharacterType;

public class RemoteValuesTests : EngineTest
{
    /// <summary>
    /// A parser sees whatever entries are on the editor-mode component when it is constructed, so
    /// Remote must be called first.
    /// </summary>
    internal static void Remote(string key, string value) =>
        GoogleTagManagerPlugin.Instance.GetComponent<GoogleTagEditorMode>().editorValues.Add(new GoogleTagEditorMode.Value { key = key, value = value });

    static GoogleTagEditorMode Load(string json)
    {
        // The loader goes on the plugin's object, where the editor-mode component is looked up
        // too, and Reload parses jsonFile into editorValues.
        GTMLoaderJSON loader = GoogleTagManagerPlugin.Instance.gameObject.AddComponent<GTMLoaderJSON>();
        GoogleTagEditorMode gtm = loader.GetComponent<GoogleTagEditorMode>();
        gtm.jsonFile = new TextAsset(json);
        loader.Reload();
        return gtm;
    }

    [Fact]
    public void GTMLoaderJSON_FillsValuesThePluginAnswers()
    {
        string json = @"{""containerVersion"":{""variable"":[
            {""name"":""AchievementFrequency"",""type"":""c"",""parameter"":[{""key"":""value"",""value"":""7""}]},
            {""name"":""vc"",""type"":""vc"",""parameter"":[{""key"":""value"",""value"":""{'siema':'B',\n 'TopRecordValues':'70;90'}""}]},
            {""name"":""exp"",""type"":""gae"",""parameter"":[{""key"":""x""},{""key"":""variations"",""list"":[{""map"":[{},{""value"":""{'MascotPrices':'5;6'}""}]}]}]}]}}";
        Load(json);
        // Loading twice must not duplicate entries, since the expected list has each key once.
        GoogleTagEditorMode gtm = Load(json);

        // The value collection's single-quoted map gives one entry per key, and the experiment's
        // variation map adds MascotPrices. The loader also appends Container Version=-1 and an
        // empty expKey.
        Assert.Equal("AchievementFrequency=7 siema=B TopRecordValues=70;90 MascotPrices=5;6 Container Version=-1 expKey=",
            string.Join(" ", gtm.editorValues.Select(v => v.key + "=" + v.value)));
        Assert.Equal(7, gtm.GetAchievementFrequency());
        Assert.Equal("B", gtm.GetVariation());
        Assert.Equal(90, new TopRecordBounds().UpperBound);
        // MascotsOrder is absent from the JSON and reads as empty.
        Assert.Equal("", GTMParameters.MascotsOrder);
        // siema holds the non-numeric B, so GetLong answers 0.
        Assert.Equal(0, GoogleTagManagerPlugin.Instance.GetLong("siema"));
    }

    [Fact]
    public void ShippedContainer_WorksForEveryParser()
    {
        Load(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "GTMContainer.json")));

        Assert.Equal(new[] { 100, 250, 500 }, new RemoteDrawPrice().Data);
        Assert.True(new RemoteTimesToUnlockDunk().IsValid);
        Assert.Equal(35, new RemoteSectionsDifficulty().Data.Count);
        Assert.Equal(System.Enum.GetValues(typeof(CharacterType)), new RemoteMascotsOrder().Data.ToArray());
        Assert.Equal(SectionDifficulty.H, new RemoteDifficultyProgression().Data.Last().difficulty);
        Assert.Equal(80, new TopRecordBounds().UpperBound);
    }

    [Fact]
    public void BrokenValues_FollowEachParsersRules()
    {
        // Each value is broken in its own way. MascotPrices skips the bad entry but turns invalid,
        // and TimesToDunkUnlock rejects an empty entry. The Easy range invalidates the progression
        // and leaves one range. Sections drop unknown entries and stay valid, and the mascot order
        // drops Unicorn and the trailing empty entry. A bad top record value falls back to 60 and
        // 80.
        Remote("MascotPrices", "100;x;500");
        Remote("TimesToDunkUnlock", "5;;10");
        Remote("ProgressionDifficultyRanges", "E-0-10;Easy-11-30");
        Remote("SectionsDifficulty", "E:0,99,2;X:3;H:4;");
        Remote("MascotsOrder", "Bear;Unicorn;Lion;");
        Remote("TopRecordValues", "70;x");

        RemoteDrawPrice prices = new RemoteDrawPrice();
        Assert.False(prices.IsValid);
        Assert.Equal(new[] { 100, 500 }, prices.Data);
        Assert.False(new RemoteTimesToUnlockDunk().IsValid);
        RemoteDifficultyProgression progression = new RemoteDifficultyProgression();
        Assert.False(progression.IsValid);
        Assert.Single(progression.Data);
        RemoteSectionsDifficulty sections = new RemoteSectionsDifficulty();
        Assert.True(sections.IsValid);
        // Only section_0 survives from E:0,99,2, X:3 is dropped, and section_4 comes from H:4.
        Assert.Equal("section_0:E section_4:H", string.Join(" ", sections.Data.Select(s => s.sectionName + ":" + s.difficulty)));
        RemoteMascotsOrder mascots = new RemoteMascotsOrder();
        Assert.True(mascots.IsValid);
        Assert.Equal(new[] { Bear, Lion }, mascots.Data);
        TopRecordBounds bounds = new TopRecordBounds();
        Assert.Equal(new[] { 60, 80 }, new[] { bounds.LowerBound, bounds.UpperBound });
    }

    [Fact]
    public void TimesToDunkUnlock_TakeADecimalPointUnderADecimalCommaLocale()
    {
        CultureInfo locale = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            // Under de-DE the culture's decimal separator is a comma, yet 1.5 must still parse as
            // one and a half, so the parser is expected to read numbers regardless of the locale.
            Remote("TimesToDunkUnlock", "1.5;10");
            RemoteTimesToUnlockDunk times = new RemoteTimesToUnlockDunk();
            Assert.True(times.IsValid);
            Assert.Equal(new[] { 1.5f, 10f }, times.Data);
        }
        finally
        {
            // The culture is restored in finally, so a failure does not leak de-DE into later
            // tests.
            CultureInfo.CurrentCulture = locale;
        }
    }

    [Theory]
    [InlineData(true, new[] { Bear, Lion })]
    [InlineData(false, new[] { Tiger, Lion })]
    public void CharactersInfoDB_TakesRemoteOrder(bool useRemote, CharacterType[] expected)
    {
        // Unicorn is skipped, so the remote order leaves Bear and Lion, while without it the
        // scroll order Tiger, Lion is kept.
        Remote("MascotsOrder", "Bear;Unicorn;Lion");
        Assert.Equal(expected, CoreTests.Characters(useRemote, Tiger, Lion).GetCharactersOrderInStore());
    }
}
