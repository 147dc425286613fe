using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs the start scene: asks for the full-screen promo, then loads the game scene when told.
/// </summary>
public class PlayFabSceneManager : MonoBehaviour {

    [SerializeField]
    private FullScreenCustomAdsManager fullScreenCustomAdsManager;
    [SerializeField]
    private string gameSceneName;

    private void Start() {
        fullScreenCustomAdsManager.LoadFullScreenAds();
    }

    public void LoadGameSceneInNextFrame() {
        StartCoroutine(LoadGameSceneCor());
    }

    private IEnumerator LoadGameSceneCor() {
        yield return null;
        SceneManager.LoadScene(gameSceneName);
    }
}
