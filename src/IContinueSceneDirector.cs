/// <summary>
/// What the continue screen asks of the scene that owns it.
/// </summary>
public interface IContinueSceneDirector {
    void ContinueGame();
    void LoadMainScreen();
}
