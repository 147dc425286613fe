/*
 * Shows the EULA panel until it is accepted and stores acceptance in PlayerPrefs as an int of 0 or
 * 1. The ranking login runs when the player accepts, or on Start when acceptance was already
 * stored and isFirstTimeInStartScreen is still set. That static flag lasts for the whole run, so
 * coming back to the start screen does not log in again.
 */
using CrimsonPlugins;
using System;
using UnityEngine;

public class EULAManager : MonoBehaviour {

    [SerializeField]
    private GameObject holder;
    [SerializeField]
    private string eulaLink;

    private static bool isFirstTimeInStartScreen = true;

    private void Start() {
        // The presence of this key counts as prior acceptance and is written through as accepted.
        if(PlayerPrefs.HasKey("RUN_START_TIMES")) {
            WasEulaAccepted = true;
        }

        if(WasEulaAccepted) {
            CloseEULA();
            if(isFirstTimeInStartScreen) {
                LoginToRankings();
            }
        } else {
            holder.SetActive(true);
        }
    }

    public void OnAcceptButtonClicked() {
        WasEulaAccepted = true;
        CloseEULA();
        LoginToRankings();
    }

    public void OnReadEULAClicked() {
        Application.OpenURL(eulaLink);
    }

    private void CloseEULA() {
        holder.SetActive(false);
    }

    private void LoginToRankings() {
        isFirstTimeInStartScreen = false;
        RankingCloudAdapter.Instance.p_rankingInstance.Login();
        Debug.Log("LoginToRankings");
    }

    private bool WasEulaAccepted {
        get {
            // A missing key reads as 0, which means not accepted.
            return Convert.ToBoolean(PlayerPrefs.GetInt("EULA_ACCEPTATION", 0));
        }
        set {
            PlayerPrefs.SetInt("EULA_ACCEPTATION", Convert.ToInt32(value));
        }
    }
}
