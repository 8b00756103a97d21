using UnityEngine;

public class BattleTransitionManager : MonoBehaviour {
    /// <summary>
    /// Doors stay closed at least this long, timed from _doorClosedAt, before the transition
    /// carries on.
    /// </summary>
    private float _minDoorCloseTime;
    private float _doorClosedAt;
    private VersusPanel _versusPanel;
    private GameObject _landGO;
    private GameObject _starfieldGO;
    private float _landAnimDuration;
    private bool _animateLand;
    private float _landStartY;
    private float _landDestinationY;
    private float _lerpTime;
    /// <summary>
    /// Deck name passed on to the battle once the transition finishes.
    /// </summary>
    private string _deckNameToLoad;

    public string deckNameToLoad {
        set {
        }
    }

    public void Awake() {
    }
    public void Update() {
    }
    public void Reset() {
    }
    /// <summary>
    /// Caches an interstitial ahead of time so it is ready to show.
    /// </summary>
    private void CacheChartBoost() {
    }
}
