/*
 * In-game display of coins and score. Init subscribes to session data changes and hides the HUD
 * until Show is called.
 */
using UnityEngine;

public class HUD : MonoBehaviour {

    [SerializeField]
    private CustomFontText coinsValue;
    [SerializeField]
    private CustomFontText scoreValue;

    public void Init() {
        SessionInfo.OnSessionDataChanged += OnSessionDataChanged;
        Hide();
    }

    public void Hide() {
        this.gameObject.SetActive(false);
    }

    public void Show() {
        this.gameObject.SetActive(true);
    }

    private void OnSessionDataChanged(ISessionInfo sessionInfo) {
        // Coins come from the player's total in PlayerData, not from the session, while the score
        // comes from the session.
        coinsValue.prop.textValue = Singleton<PlayerData>.Instance.GetCoinsCount().ToString();
        scoreValue.prop.textValue = sessionInfo.SessionScore.ToString();
        
        coinsValue.Refresh();
        scoreValue.Refresh();
    }
}
