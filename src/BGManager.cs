using UnityEngine;

/// <summary>
/// The animated background behind the menus; it also receives the menus' tween completion
/// messages.
/// </summary>
public class BGManager : MonoBehaviour {
	private static BGManager _thisInstance;

	public static BGManager Instance { get { return _thisInstance; } }
	public static BGManager S { get { return _thisInstance; } }

	public GameObject InGameObject { get { return gameObject; } }

	public void Awake() {
		_thisInstance = this;
	}

	public void Hide() {
		LogMgr.S.Debugg("BGManager - Hide");
	}

	/// <summary>
	/// A menu's entrance tween ends here: its taps work again.
	/// </summary>
	public void EnableAllTouch() {
		TouchableSprite.touchable = true;
	}

	public void SaveState(ES2Writer writer) {
		writer.Write(gameObject.activeSelf, "bgManager.active");
	}

	public void RestoreState(ES2Reader reader) {
		gameObject.SetActive(reader.Read<bool>("bgManager.active"));
	}
}
