// Stand-in for the game's analytics events plugin: each event is written with Debug.Log.
using UnityEngine;

namespace CrimsonAnalytics {
    public class AnalyticsEvent {
        readonly string name;

        public AnalyticsEvent(string name) {
            this.name = name;
        }

        public void LogEvent() {
            Debug.Log("Analytics: " + name);
        }
    }
}

namespace CrimsonAnalytics.Offers {
    public static class Continue {
        public static readonly AnalyticsEvent Displayed = new AnalyticsEvent("Offers.Continue.Displayed");
        public static readonly AnalyticsEvent Skipped = new AnalyticsEvent("Offers.Continue.Skipped");
        public static readonly AnalyticsEvent Collected = new AnalyticsEvent("Offers.Continue.Collected");
    }
}

namespace CrimsonAnalytics.Onboarding {
    public static class FirstTimes {
        public static readonly AnalyticsEvent LeaderboardsVisited = new AnalyticsEvent("Onboarding.FirstTimes.LeaderboardsVisited");
    }
}
