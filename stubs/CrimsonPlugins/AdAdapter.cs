// Stand-in for the ad plugin: a rewarded video that closes at once with the FullyWatched answer.
using System;
using UnityEngine;

namespace CrimsonPlugins {
    /// <summary>One per run, kept across scenes.</summary>
    public class AdAdapter : MonoBehaviour {
        static AdAdapter instance;

        /// <summary>The answer the next videos close with; watched unless set.</summary>
        public bool FullyWatched { get; set; } = true;

        public static AdAdapter GetInstance() {
            if (instance == null) {
                instance = new GameObject("AdAdapter").AddComponent<AdAdapter>();
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }

        public void ShowRewardAds(object placement, Action<bool> onClosed) {
            Debug.Log("Ads: rewarded video shown, fully watched: " + FullyWatched);
            onClosed(FullyWatched);
        }
    }
}
