using UnityEngine;
using System.Collections.Generic;

public class NumeralButton : MonoBehaviour
{
	/// <summary>
	/// Enabled can be tapped; Disabled is used in the running value; Hidden is spent on a card and
	/// waits to be purged; Purged is gone until the next deal.
	/// </summary>
	public enum State { Enabled, Disabled, Hidden, Purged }

	/// <summary>
	/// The character a numeral that never shows a character icon maps to.
	/// </summary>
	public const int permanentlyDisabledCharacter = -2;

	public PackedSprite overloadSprite;
	public tk2dSpriteAnimator characterAnimator;
	public Calculator.CardSlot cardSlot;
	public State state;
	/// <summary>
	/// A locked numeral stays in its slot from deal to deal.
	/// </summary>
	public bool locked;
	public List<string> _deck;
	public GameObject _deckNumerals;
	public GameObject _addSign;
	public GameObject _subtractSign;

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
	/// <summary>
	/// The numeral under the name the calculator's save uses.
	/// </summary>
	public int card { get { return _numeral; } set { numeral = value; } }

	public void Awake()
	{
	}

	/// <summary>
	/// Handler for when the tap is used on a button.
	/// </summary>
	public void Tapped()
	{
	}
	
	public void TapAction()
	{
		Tapped();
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
