/*
 * Hides chosen objects while the options or VIP explain overlay is shown and reactivates them on
 * exit, applying SetActive to every object in the matching list.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainSceneObjectsDeactivator : MonoBehaviour {

    [SerializeField]
    private List<GameObject> objectToDeactivateInOptions;
    [SerializeField]
    private List<GameObject> objectToDeactivateInVIPExplain;

    public void OnEnterToOptions() {
        objectToDeactivateInOptions.SetActive(false);
    }

    public void OnExitFromOptions() {
        objectToDeactivateInOptions.SetActive(true);
    }

    public void OnEnterToVIPExplain() {
        objectToDeactivateInVIPExplain.SetActive(false);
    }

    public void OnExitFromVIPExplain() {
        objectToDeactivateInVIPExplain.SetActive(true);
    }
}
