using UnityEngine;

/// <summary>
/// Loads the scenes; Proceed resumes a saved battle by loading the battle scene, whose managers
/// then restore their state from the save.
/// </summary>
public static class SceneSwitcher {
	public const string titleSceneName = "Title";
	public const string battleSceneName = "Battle";

	public static void Proceed() {
		LogMgr.S.Debugg("SceneSwitcher - Proceed");
		BattleMgr.restoreSavedGame = true;
		Application.LoadLevel(battleSceneName);
	}
}
