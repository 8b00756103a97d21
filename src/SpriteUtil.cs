using System;
using UnityEngine;

/// <summary>
/// Raised when a plain sprite (not a button) is tapped.
/// </summary>
public static class SpriteUtil {
	public static event Action<GameObject> SpriteTappedEvent;

	public static void SpriteTapped(GameObject spriteGO) {
		if(SpriteTappedEvent != null) SpriteTappedEvent(spriteGO);
	}
}
