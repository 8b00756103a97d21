using UnityEngine;

/// <summary>
/// The two door panels that slide over the screen between scenes.
/// </summary>
public static class TransitionController {
	public static GameObject back { get { return GameObject.Find("TransitionBack"); } }
	public static GameObject front { get { return GameObject.Find("TransitionFront"); } }
}
