using UnityEngine;

public class BonusManager : MonoBehaviour {
    /// <summary>
    /// When set, the next calculord bonus award is doubled.
    /// </summary>
    private bool _shouldDoubleCalculordBonus;

    public bool doubleCalculordBonus {
        set {
        }
    }

    public void Awake() {
    }
    public void OnEnable() {
    }
    public void OnDisable() {
    }
    /// <summary>
    /// SaveState and RestoreState must read and write the same fields in the same order.
    /// </summary>
    public void SaveState( ES2Writer writer ) {
    }
    public void RestoreState( ES2Reader reader ) {
    }
    public void HideCalculordBonus() {
    }
    public void HideStarNerdBonus() {
    }
    public void HideAllBonuses() {
    }
    public void TurnStartedEventHandler() {
    }
}
