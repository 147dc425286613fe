/// <summary>
/// The remote parameters, each read by its own key through GoogleTagManagerPlugin.
/// </summary>
public static class GTMParameters {

    /// <summary>
    /// Each access reads the value again. Off iOS builds, a key missing from the editor values
    /// gives an empty string.
    /// </summary>
    public static string MascotPrices { get { return Get("MascotPrices"); } }
    public static string TimesToDunkUnlock { get { return Get("TimesToDunkUnlock"); } }
    public static string SectionsDifficulty { get { return Get("SectionsDifficulty"); } }
    public static string MascotsOrder { get { return Get("MascotsOrder"); } }
    public static string ProgressionDifficultyRanges { get { return Get("ProgressionDifficultyRanges"); } }
    public static string TopRecordValues { get { return Get("TopRecordValues"); } }
    public static string MascotPriceExperiment { get { return Get("MascotPriceExperiment"); } }

    /// <summary>
    /// Relies on GoogleTagManagerPlugin.Instance existing, and the start scene's builder adds that
    /// component.
    /// </summary>
    private static string Get(string key) {
        return GoogleTagManagerPlugin.Instance.GetString(key);
    }
}
