/*
 * Writes the session's coins and score into two custom font texts, calling Refresh after each
 * value is set so the new text is drawn.
 */
using UnityEngine;

public class ContinueSceneSessionScore : MonoBehaviour {

    [SerializeField]
    private CustomFontText coinsText;
    [SerializeField]
    private CustomFontText scoreText;

    public void Init(ISessionInfo sessionInfo) {
        coinsText.prop.textValue = sessionInfo.SessionCoins.ToString();
        scoreText.prop.textValue = sessionInfo.SessionScore.ToString();

        coinsText.Refresh();
        scoreText.Refresh();
    }
}
