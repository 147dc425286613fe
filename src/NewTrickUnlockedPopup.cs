/*
 * Popup for a newly unlocked trick. Display instantiates the trick's name object under the spawn
 * point and shows the popup. The OK button runs the callback set by Init and then hides the popup,
 * destroying the name object.
 */
using System;
using UnityEngine;

public class NewTrickUnlockedPopup : MonoBehaviour {

    [SerializeField]
    private Transform trickNameSpawnPoint;

    private Action onOKButtonClickCallback;
    private GameObject trickName;

    public void Init(Action onButtonClick) {
        onOKButtonClickCallback = onButtonClick;
    }

    public void Display(TrickInfo trickInfo) {
        trickName = Instantiate(trickInfo.DunkName, Vector3.zero, Quaternion.identity, trickNameSpawnPoint);
        // The object is created at the world origin, so its local position is zeroed to place it
        // exactly on the spawn point.
        trickName.transform.localPosition = Vector3.zero;

        Show();
    }

    public void OnButtonClick() {
        // The callback runs before the popup hides, and Init must have set it first.
        onOKButtonClickCallback();
        Hide();
    }

    private void Hide() {
        if(trickName != null) {
            Destroy(trickName);
            trickName = null;
        }

        this.gameObject.SetActive(false);
    }

    private void Show() {
        this.gameObject.SetActive(true);
    }
}
