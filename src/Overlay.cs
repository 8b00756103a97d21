using UnityEngine;

public class Overlay : MonoBehaviour
{
	private static Overlay _thisInstance;
	public static Overlay S { get { return _thisInstance; } }

	public void Awake() {
		_thisInstance = this;
	}

	public FixedSpriteLayer fixedSpriteLayer;
	
	/// <summary>
	/// The method is passed by name as a string, so renaming it on the target script breaks the
	/// call.
	/// </summary>
	public void Show(MonoBehaviour scriptWithMethodToInvoke, string methodToInvoke, SpriteLayer spriteLayer = SpriteLayer.GUI)
	{
	}

	public void Hide()
	{
	}

	/// <summary>
	/// Covers the screen for the given seconds while a response is awaited.
	/// </summary>
	public void ShowWaitForResponse(float seconds)
	{
	}
}
