using System.Linq;
using UnityEngine;

/// <summary>
/// Blinks the store button while the coins cover the next prize-machine mascot's price.
/// </summary>
public class StoreButtonBlink : MonoBehaviour {

    [SerializeField]
    private GameObject blink;

    public void Init() {
        Refresh();
    }

    public void Refresh() {
        blink.SetActive(!CharactersInfoDB.Instance.AreAllCharactersFromPrizeMachineUnlocked() && Singleton<PlayerData>.Instance.GetCoinsCount() >= GetNextMascotPrice());
    }

    /// <summary>
    /// The price list is indexed by the prize-machine mascots already unlocked; the last price repeats.
    /// </summary>
    private int GetNextMascotPrice() {
        var prices = Singleton<MascotPriceExperiment>.Instance.Variation;
        var unlocked = CharactersInfoDB.Instance.GetCharacterAvailableInPrizeMachine().Count(x => Singleton<PlayerData>.Instance.IsCharacterUnlocked(x));
        return prices[Mathf.Min(unlocked, prices.Count - 1)];
    }
}
