using UnityEngine;

/// <summary>
/// The menu screen that the store returns to; it lays out its splash object again.
/// </summary>
public class MenuScreen : MonoBehaviour {
	private static MenuScreen _thisInstance;

	public static MenuScreen Instance { get { return _thisInstance; } }

	public GameObject splashGO;

	public void Awake() {
		_thisInstance = this;
	}

	public void ConfigureSplashObject() {
		if(splashGO != null) splashGO.SetActive(true);
	}
}
