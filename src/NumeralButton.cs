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
	public bool tapEnabled {set{ _tapEnabled = value; }}
	
	/// <summary>
	/// Current numeral the button displays
	/// </summary>
	private int _numeral;
	/// <summary>
	/// The original numeral is kept apart from the shown one so Reset can bring back the starting
	/// value after it changes.
	/// </summary>
	private int _originalNumeral;
	public int originalNumeral {set{ _originalNumeral = value; }}
	public int numeral {set{ _numeral = value; ReBake(); }}
	/// <summary>
	/// The numeral under the name the calculator's save uses; setting it deals a new original.
	/// </summary>
	public int card { get { return _numeral; } set { numeral = originalNumeral = value; } }

	public void Awake()
	{
		_tapEnabled = true;
		overloadSprite.Hide( true );
	}

	/// <summary>
	/// Handler for when the tap is used on a button.
	/// </summary>
	public void Tapped()
	{
		if( _tapEnabled ) Calculator.S.NumeralTapped( gameObject );
	}
	
	public void TapAction()
	{
		Tapped();
	}

	/// <summary>
	/// Enabled it can be tapped; disabled it is used in the running value.
	/// </summary>
	public void Enable( bool enabled )
	{
		state = enabled ? State.Enabled : State.Disabled;
		tapEnabled = enabled;
		ReBake();
	}

	/// <summary>
	/// Brings back the original numeral, shown, without the overload sprite.
	/// </summary>
	public void Reset()
	{
		numeral = _originalNumeral;
		overloadSprite.Hide( true );
		Show();
	}

	/// <summary>
	/// Redraws the numeral and whether it is used.
	/// </summary>
	public void ReBake()
	{
		gameObject.FindChild( "number_label" ).GetComponent<tk2dTextMesh>().text = _numeral.ToString();
		GetComponent<tk2dSprite>().SetSprite( state == State.Enabled ? "numeral" : "numeral_used" );
	}
	
	public void Purge()
	{
		state = State.Purged;
		Destroy( gameObject );
	}

	public void Hide()
	{
		state = State.Hidden;
		_tapEnabled = false;
		gameObject.SetActive( false );
	}
	
	public void Show()
	{
		gameObject.SetActive( true );
	}
}
