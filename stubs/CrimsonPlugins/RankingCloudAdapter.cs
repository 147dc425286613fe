// Stand-in for the ranking plugin (sign-in and leaderboard service): Login signs in, ShowLeaderboards logs.
using UnityEngine;

namespace CrimsonPlugins {
    /// <summary>One per run, kept across scenes; sign-in state lives with it.</summary>
    public class RankingCloudAdapter : MonoBehaviour {
        static RankingCloudAdapter instance;

        public static RankingCloudAdapter Instance {
            get {
                if (instance == null) {
                    instance = new GameObject("RankingCloudAdapter").AddComponent<RankingCloudAdapter>();
                    DontDestroyOnLoad(instance.gameObject);
                }
                return instance;
            }
        }

        public RankingInstance p_rankingInstance { get; } = new RankingInstance();
    }

    public class RankingInstance {
        public bool p_IsAuthenticated { get; private set; }

        public void Login() {
            p_IsAuthenticated = true;
            Debug.Log("Ranking: signed in");
        }

        public void ShowLeaderboards() {
            Debug.Log("Ranking: leaderboards shown");
        }
    }

    /// <summary>An achievement reference set on a trick; nothing is called on it.</summary>
    [System.Serializable]
    public class RCAchievement { }
}
