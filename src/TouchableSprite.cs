using UnityEngine;

/// <summary>
/// Turns taps and sprite texts of a menu screen on or off while it moves.
/// </summary>
public class TouchableSprite : MonoBehaviour {
	public static bool touchable = true;

	public static void SetTouchAndSpriteText(bool locked, GameObject screenGO) {
		touchable = !locked;
		foreach(TouchableSprite sprite in screenGO.GetComponentsInChildren<TouchableSprite>()) sprite.enabled = !locked;
	}

	public void UnlockSpriteText() {
		touchable = true;
		enabled = true;
	}
}
