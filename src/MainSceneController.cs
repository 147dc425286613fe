/*
 * Runs the main menu. Init stores the director, adjusts the layout, sets up the animations
 * (starting them only when animateUI is true) and initializes the store button, the score panel
 * and the upper menu. The upper menu gets the score panel's Refresh so it can redraw coins after a
 * video gift, and each score refresh in turn refreshes the store button through OnRefresh. Button
 * handlers forward to the director, and the scene enter/exit handlers hide or restore the objects
 * covered by overlays.
 */
using CrimsonPlugins;
using UnityEngine;

public class MainSceneController : MonoBehaviour {

    [SerializeField]
    private MainSceneScoreAndCoins mainSceneScoreAndCoins;
    [SerializeField]
    private MainSceneUpperMenu upperMenu;
    [SerializeField]
    private MainSceneObjectsDeactivator mainSceneObjectsDeactivator;

    [SerializeField]
    private SceneRatioAdjuster ratioAdjuster;
    [SerializeField]
    private SceneCanvasAnimationsInitializer sceneAnimations;

    [SerializeField]
    private StoreButtonBlink storeButton;

    private IMainSceneDirector director;

    public void Init(IMainSceneDirector director, bool animateUI, bool isFirstLoading, ISessionInfo sessionInfo = null) {
        this.director = director;

        ratioAdjuster.Init();

        sceneAnimations.Init(animateUI);
        if(animateUI) {
            sceneAnimations.StartAnimations();
        }

        storeButton.Init();

        // The panel's Init refreshes once before this subscription is added, so that first refresh
        // does not reach the store button through this handler.
        mainSceneScoreAndCoins.Init(sessionInfo);
        mainSceneScoreAndCoins.OnRefresh += OnCoinsAndScoreRefreshed;
        upperMenu.Init(sessionInfo, isFirstLoading, mainSceneScoreAndCoins.Refresh);
    }

    public void OnStartButtonClick() {
        director.StartGame();
    }

    public void OnStoreButtonClick() {
        director.OpenStore();
    }

    public void OnOptionsButtonClick() {
        director.OpenOptions();
    }

    public void OnVIPExplainButtonClick() {
        director.OpenVIPExplain();
    }

    public void OnLeaderboardsButtonClick() {
        var rankingInstance = RankingCloudAdapter.Instance.p_rankingInstance;
        // Leaderboards open only when the player is authenticated; otherwise a login starts
        // instead.
        if(rankingInstance.p_IsAuthenticated) {
            RankingCloudAdapter.Instance.p_rankingInstance.ShowLeaderboards();
        } else {
            RankingCloudAdapter.Instance.p_rankingInstance.Login();
        }

        // The counter rises on every tap, including taps that only start a login, and the event is
        // logged only on the first.
        PlayerPrefsAdapter.LeaderboardVisitedTimes++;
        if(PlayerPrefsAdapter.LeaderboardVisitedTimes == 1) {
            CrimsonAnalytics.Onboarding.FirstTimes.LeaderboardsVisited.LogEvent();
        }
    }

    public void OnOptionsSceneEnter() {
        mainSceneObjectsDeactivator.OnEnterToOptions();
    }

    public void OnOptionsSceneExit() {
        mainSceneObjectsDeactivator.OnExitFromOptions();
    }

    public void OnVIPExplainSceneEnter() {
        mainSceneObjectsDeactivator.OnEnterToVIPExplain();
    }

    public void OnVIPExplainSceneExit() {
        mainSceneObjectsDeactivator.OnExitFromVIPExplain();
    }

    private void OnCoinsAndScoreRefreshed() {
        storeButton.Refresh();
    }
}
