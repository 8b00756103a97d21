using UnityEngine;

/// <summary>
/// Tracks the skill rating from rounds played and numerals used per turn.
/// </summary>
public class CalculordRating : MonoBehaviour {
    private int _calculordRating;
    private int _roundCount;
    /// <summary>
    /// Cleared by ResetTurn at the start of each turn.
    /// </summary>
    private int _numeralsUsedThisTurn;

    public int calculordRating {
        set {
        }
    }

    public int roundCount {
        set {
        }
    }

    public int numeralsUsed {
        set {
        }
    }

    public void Awake() {
    }
    public void Reset() {
    }
    /// <summary>
    /// RestoreState must read back exactly what SaveState writes, in the same order.
    /// </summary>
    public void SaveState( ES2Writer writer ) {
    }
    public void RestoreState( ES2Reader reader ) {
    }
    public void ResetTurn() {
    }
}
