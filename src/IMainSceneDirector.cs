/// <summary>
/// What the main menu asks of the scene that owns it.
/// </summary>
public interface IMainSceneDirector {
    void StartGame();
    void OpenStore();
    void OpenOptions();
    void OpenVIPExplain();
}
