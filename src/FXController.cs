using UnityEngine;

/// <summary>
/// One-off visual effects.
/// </summary>
public static class FXController {
	public static void ShowSparks(GameObject atGO) {
		LogMgr.S.Debugg("FXController - ShowSparks: " + atGO.name);
	}
}
