/*
 * Turns a tap on a lane button into a deployment in that lane, then raises a static event for any
 * listeners. tapEnabled can switch taps off; they are on from Awake.
 */
using System;
using UnityEngine;

public class LaneButton : MonoBehaviour {
    public static event Action LaneButtonTapEvent;

    public LaneID laneID;
    private bool _tapEnabled;

    public bool tapEnabled {
        set {
            _tapEnabled = value;
        }
    }

    public void Awake() {
        _tapEnabled = true;
    }

    /// <summary>
    /// Deploys the picked card in this button's lane.
    /// </summary>
    public void Tapped() {
        if (!_tapEnabled) return;
        DeploymentManager.S.LaneButtonTapped(laneID);
        // The event is null when nothing has subscribed.
        if (LaneButtonTapEvent != null) LaneButtonTapEvent();
    }
}
