using UnityEngine;

public class LaneRunner : MonoBehaviour {
    /// <summary>
    /// Run ends at this X position after animLength seconds.
    /// </summary>
    public int endX;
    public float animLength;
    public GameObject spriteGO;
    private bool _isAnimating;

    public bool isAnimating {
        set {
        }
    }

    public void Awake() {
    }

    public void StartRun() {
    }
}
