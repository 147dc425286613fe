/*
 * Shows coins, best score and last score on the main menu. lastScore is static, so it survives
 * scene reloads and keeps its previous value when Init gets a null sessionInfo. Each Refresh then
 * notifies listeners through OnRefresh.
 */
using System;
using UnityEngine;

public class MainSceneScoreAndCoins : MonoBehaviour {
    /// <summary>
    /// Starting from an empty delegate keeps OnRefresh non-null when nothing subscribes.
    /// </summary>
    public Action OnRefresh = delegate { };

    [SerializeField]
    private CustomFontText coinsValue;
    [SerializeField]
    private CustomFontText highScoreValue;
    [SerializeField]
    private CustomFontText lastScoreValue;

    private static int lastScore = 0;

    public void Init(ISessionInfo sessionInfo) {
        if(sessionInfo != null) {
            lastScore = sessionInfo.SessionScore;
        }
        Refresh();
    }

    public void Refresh() {
        coinsValue.prop.textValue = Singleton<PlayerData>.Instance.GetCoinsCount().ToString();
        highScoreValue.prop.textValue = "BEST: " + Singleton<PlayerData>.Instance.GetRecordScore().ToString();
        lastScoreValue.prop.textValue = lastScore.ToString();

        coinsValue.Refresh();
        highScoreValue.Refresh();
        lastScoreValue.Refresh();

        if(OnRefresh != null) {
            OnRefresh();
        }
    }
}
