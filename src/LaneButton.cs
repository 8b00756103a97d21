using System;
using UnityEngine;

public class LaneButton : MonoBehaviour {
    /// <summary>
    /// Static, so one subscriber hears taps from every lane button.
    /// </summary>
    public static event Action LaneButtonTapEvent;

    public LaneID laneID;
    /// <summary>
    /// Gates whether Tapped raises the event.
    /// </summary>
    private bool _tapEnabled;

    public bool tapEnabled {
        set {
        }
    }

    public void Awake() {
    }

    public void Tapped() {
    }
}
