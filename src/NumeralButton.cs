using UnityEngine;

public class NumeralButton : MonoBehaviour
{
	public PackedSprite overloadSprite;

	/// <summary>
	/// Set if the numeral button is active or not.
	/// </summary>
	private bool _tapEnabled;
	/// <summary>
	/// Write-only. Code that needs to know the tap state has to track it itself.
	/// </summary>
	public bool tapEnabled {set{}}
	
	/// <summary>
	/// Current numeral the button displays
	/// </summary>
	private int _numeral;
	/// <summary>
	/// The original numeral is kept apart from the shown one so Reset can bring back the starting
	/// value after it changes.
	/// </summary>
	private int _originalNumeral;
	public int originalNumeral {set{}}
	public int numeral {set{}}

	public void Awake()
	{
	}

	/// <summary>
	/// Handler for when the tap is used on a button.
	/// </summary>
	public void Tapped()
	{
	}
	
	public void Reset()
	{
	}

	public void ReBake()
	{
	}
	
	public void Purge()
	{
	}

	public void Hide()
	{
	}
	
	public void Show()
	{
	}
}
