using UnityEngine;

/// <summary>
/// Build settings: the one debug switch and the device kind.
/// </summary>
public static class Config {
	public static bool debugModeUnlocked;

	public static bool IsIPad() {
		return (float)Screen.width / Screen.height < 1.4f;
	}
}
