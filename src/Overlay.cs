using UnityEngine;

public class Overlay : MonoBehaviour
{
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
}
