// Stand-in for the MicroAnalytics service: each event is written with Debug.Log.
using UnityEngine;

namespace SelbeDor.MicroAnalytics {
    public static class MicroAnalytics {
        public static void LogEvent(string category, string action, string label, long value) {
            Debug.Log("MicroAnalytics: " + category + "/" + action + "/" + label + "/" + value);
        }
    }
}
