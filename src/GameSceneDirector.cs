/*
 * Drives one pass through the game scene. Start readies the databases, HUD, background and main
 * menu; StartGame hides the menu and opens a fresh SessionInfo for the HUD. A crash swaps the HUD
 * for the continue screen, which either resumes the same session or calls LoadMainScreen. That
 * call banks the score in PlayerData, keeps the session in a static field and reloads the scene,
 * so the next Start passes the menu the finished session and a false first-load flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs the game scene: the main menu, the HUD during play and the continue screen after a crash.
/// The scene is loaded again to go back to the menu, with the finished session kept static.
/// </summary>
public class GameSceneDirector : MonoBehaviour, IMainSceneDirector, IContinueSceneDirector {

    [SerializeField]
    private string gameSceneName;
    [SerializeField]
    private DBsInitializer dbsInitializer;
    [SerializeField]
    private HUD hud;
    [SerializeField]
    private MainSceneBackground background;
    [SerializeField]
    private MainSceneController mainScene;
    [SerializeField]
    private ContinueSceneController continueScene;
    [SerializeField]
    private FreeGift freeGift;
    [SerializeField]
    private GameObject optionsScene;
    [SerializeField]
    private GameObject vipExplainScene;
    [SerializeField]
    private GameObject storeScene;

    /// <summary>
    /// Static so it survives the reload; it stays null until the first game ends, which is how
    /// Start tells the first load.
    /// </summary>
    private static SessionInfo lastSession;
    private SessionInfo session;

    private void Start() {
        dbsInitializer.Init();
        hud.Init();
        background.SetAsMainSceneBG();
        mainScene.Init(this, true, lastSession == null, lastSession);
        freeGift.Init();
    }

    public void StartGame() {
        mainScene.gameObject.SetActive(false);
        // Each game starts at zero score and coins; the previous session lives on only in
        // lastSession.
        session = new SessionInfo();
        hud.Show();
    }

    public SessionInfo Session { get { return session; } }

    /// <summary>
    /// The call that the play makes when the player crashes.
    /// </summary>
    public void OnPlayerCrashed() {
        hud.Hide();
        continueScene.gameObject.SetActive(true);
        // The continue screen gets the same session, so ContinueGame resumes with its score
        // intact.
        continueScene.Init(this, session);
    }

    public void ContinueGame() {
        continueScene.gameObject.SetActive(false);
        hud.Show();
    }

    public void LoadMainScreen() {
        // Needs StartGame to have run, since session is null before then.
        Singleton<PlayerData>.Instance.AddSessionScore(session.SessionScore);
        lastSession = session;
        SceneManager.LoadScene(gameSceneName);
    }

    public void OpenStore() {
        storeScene.SetActive(true);
    }

    public void OnStoreBackButtonClick() {
        storeScene.SetActive(false);
    }

    public void OpenOptions() {
        optionsScene.SetActive(true);
        background.SetAsOptionsSceneBG();
        mainScene.OnOptionsSceneEnter();
    }

    public void OnOptionsBackButtonClick() {
        optionsScene.SetActive(false);
        background.SetAsMainSceneBG();
        mainScene.OnOptionsSceneExit();
    }

    public void OpenVIPExplain() {
        vipExplainScene.SetActive(true);
        mainScene.OnVIPExplainSceneEnter();
    }

    public void OnVIPExplainBackButtonClick() {
        vipExplainScene.SetActive(false);
        mainScene.OnVIPExplainSceneExit();
    }
}
