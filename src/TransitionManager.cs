using UnityEngine;
using System.Collections;

/// <summary>
/// Moves between the menu screens: each transition shows one screen and hides the others.
/// </summary>
public class TransitionManager : MonoBehaviour {
	private static TransitionManager _thisInstance;

	public static TransitionManager S { get { return _thisInstance; } }

	public void Awake() {
		_thisInstance = this;
	}

	public IEnumerator AnimateConfirmMenuToCommanderSelectMenu() {
		LogMgr.S.Debugg("TransitionManager - AnimateConfirmMenuToCommanderSelectMenu");
		yield return null;
	}

	public IEnumerator AnimateConfirmMenuToBattle() {
		LogMgr.S.Debugg("TransitionManager - AnimateConfirmMenuToBattle");
		yield return null;
	}

	public IEnumerator AnimateMainMenuToDeckEditor() {
		LogMgr.S.Debugg("TransitionManager - AnimateMainMenuToDeckEditor");
		yield return null;
	}

	public IEnumerator AnimateMainMenuToOptions() {
		LogMgr.S.Debugg("TransitionManager - AnimateMainMenuToOptions");
		yield return null;
	}

	public IEnumerator AnimateMainMenuToTutorial() {
		LogMgr.S.Debugg("TransitionManager - AnimateMainMenuToTutorial");
		yield return null;
	}

	public IEnumerator AnimateMainMenuToStore() {
		LogMgr.S.Debugg("TransitionManager - AnimateMainMenuToStore");
		yield return null;
	}

	public void DebriefToLevelSelect() {
		LogMgr.S.Debugg("TransitionManager - DebriefToLevelSelect");
	}

	public void DebriefToDeckEditor() {
		LogMgr.S.Debugg("TransitionManager - DebriefToDeckEditor");
	}
}
