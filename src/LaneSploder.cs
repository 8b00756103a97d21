using System.Collections.Generic;
using UnityEngine;

public class LaneSploder : MonoBehaviour {
    /// <summary>
    /// Bombs still animating, tracked so isAnimating can report completion.
    /// </summary>
    private List<GameObject> animatingBombs;

    public enum Style {
        Generic,
        Bomb
    }

    private Style _style;

    private bool _isAnimating;

    public Style style {
        set {
        }
    }

    public bool isAnimating {
        set {
        }
    }

    public void Awake() {
    }

    /// <summary>
    /// LaneID.None is the default when no single lane is targeted.
    /// </summary>
    public void StartSplode(LaneID laneID = LaneID.None) {
    }
}
