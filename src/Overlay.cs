using UnityEngine;

public class Overlay : MonoBehaviour
{
	private static Overlay _thisInstance;
	public static Overlay S { get { return _thisInstance; } }

	public void Awake()
	{
		_thisInstance = this;
		// A tap on the overlay calls the method it was shown with.
		GetComponent<BTButton>().AddValueChangedDelegate(obj => { if(_script != null) _script.SendMessage(_method); });
		Hide();
	}

	public FixedSpriteLayer fixedSpriteLayer;
	private MonoBehaviour _script;
	private string _method;
	
	/// <summary>
	/// The method is passed by name as a string, so renaming it on the target script breaks the
	/// call.
	/// </summary>
	public void Show(MonoBehaviour scriptWithMethodToInvoke, string methodToInvoke, SpriteLayer spriteLayer = SpriteLayer.GUI)
	{
		_script = scriptWithMethodToInvoke;
		_method = methodToInvoke;
		fixedSpriteLayer.layer = spriteLayer;
		fixedSpriteLayer.UpdateZ();
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		CancelInvoke();
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Covers the screen for the given seconds while a response is awaited.
	/// </summary>
	public void ShowWaitForResponse(float seconds)
	{
		Show(null, null, SpriteLayer.Overlay);
		Invoke("Hide", seconds);
	}
}
