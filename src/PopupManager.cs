using UnityEngine;

/// <summary>
/// Brings up the menus that the title screen leads to.
/// </summary>
public static class PopupManager {
	public static void loadNumberSelectMenu() {
		LogMgr.S.Debugg("PopupManager - loadNumberSelectMenu");
		Application.LoadLevel("MainMenu");
	}
}
