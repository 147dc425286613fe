using System;

/// <summary>
/// The current game's coins and score; the play adds to them and each change is announced.
/// </summary>
public class SessionInfo : ISessionInfo {

    public static event Action<ISessionInfo> OnSessionDataChanged = delegate { };

    public int SessionCoins { get; private set; }
    public int SessionScore { get; private set; }

    public void AddScore(int score) {
        SessionScore += score;
        OnSessionDataChanged(this);
    }

    /// <summary>
    /// Collected coins go to the player's total in PlayerData too.
    /// </summary>
    public void AddCoins(int coins) {
        SessionCoins += coins;
        Singleton<PlayerData>.Instance.AddCoins(coins);
        OnSessionDataChanged(this);
    }
}
