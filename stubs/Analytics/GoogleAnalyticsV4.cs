// Stand-in for the Google Analytics v4 plugin: each event is written with Debug.Log.
using UnityEngine;

public class GoogleAnalyticsV4 {
    public static readonly GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();

    public void LogEvent(string category, string action, string label, long value) {
        Debug.Log("GoogleAnalytics: " + category + "/" + action + "/" + label + "/" + value);
    }
}
