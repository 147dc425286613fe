/// <summary>
/// The coins and score collected in the current game.
/// </summary>
public interface ISessionInfo {
    int SessionCoins { get; }
    int SessionScore { get; }
}
