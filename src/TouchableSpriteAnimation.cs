using UnityEngine;

/// <summary>
/// An animated sprite that, when tapped, sends its message to the script set for it.
/// </summary>
public class TouchableSpriteAnimation : MonoBehaviour {
	public static bool Touchable = true;

	public tk2dSpriteAnimationClip clip;

	private MonoBehaviour _script;
	private string _method;

	public void SetMessage(MonoBehaviour scriptWithMethodToInvoke, string methodToInvoke) {
		_script = scriptWithMethodToInvoke;
		_method = methodToInvoke;
	}

	public void Tapped() {
		if(!Touchable || _script == null) return;
		_script.SendMessage(_method);
	}
}
