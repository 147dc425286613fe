using System.Collections.Generic;
using System.IO;
using PlayFab.AdminModels;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// Picks the game for the full-screen promo by probability from the games info and content list
/// that PlayFabManager stored.
/// </summary>
public class CustomAdsManager : MonoBehaviour {

    public static bool IsCustomAdShowing;

    public List<ContentInfo> contentList;

    private GamesInfo fullScreenGame;

    public string FullScreenAdsGameName { get { return fullScreenGame.GameName; } }

    private void Awake() {
        var games = new List<ObjectWithProbability<GamesInfo>>();
        // Before the first download both stored strings are empty, so there is no game to show.
        var gamesInfoJSON = JSON.Parse(PlayFabManager.GamesInfoJSON);
        if(gamesInfoJSON != null) {
            for(var i = 0; i < gamesInfoJSON.Count; i++) {
                var game = gamesInfoJSON[i];
                var info = new GamesInfo(game["GameName"], game["GameID"], game["Probability"].AsFloat, game["Version"]);
                games.Add(new ObjectWithProbability<GamesInfo>(info, info.Probability));
            }
        }
        fullScreenGame = games.Count > 0 ? games.RandomWithProbability() : null;

        contentList = PlayFabManager.PlayFabJsonString == string.Empty ? new List<ContentInfo>() : PlayFab.SimpleJson.DeserializeObject<GetContentListResult>(PlayFabManager.PlayFabJsonString).Contents;
    }

    public string GetFullScreenGameId() {
        return fullScreenGame.GameID;
    }

    /// <summary>
    /// True when the picked game's full-screen image is on disk, under the name PlayFabManager
    /// saved it with (the content key from its first '/' on).
    /// </summary>
    public bool CanShowAds() {
        if(fullScreenGame == null) {
            return false;
        }
        var content = contentList.Find(item => item.Key.Contains(fullScreenGame.GameName) && item.Key.Contains("FullScreen"));
        return content != null && File.Exists(Application.persistentDataPath + content.Key.Substring(content.Key.IndexOf('/')));
    }
}
