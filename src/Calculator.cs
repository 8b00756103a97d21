/*
 * Runs the player's nine-slot numeral calculator. Reset loads the chosen deck, appends the
 * opposing commander's locked numerals to its tail and shuffles deck indices into a draw pile;
 * Deal then turns pile entries into NumeralButtons in empty slots. Tapped numerals fold into a
 * nullable running value through a pending Add, Subtract or Multiply, and allocatedPoints exposes
 * it to card spending. When a turn starts on the human side the calculator is reset and dealt
 * again; when Battlefield raises CardSuccessfullyUsedEvent, the spent numerals are hidden and
 * purged and calculord bonuses are scored. SaveState and RestoreState round-trip the slots and
 * nine draw pile entries under matching keys, so Reset or RestoreState must run before Deal.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using LumenWorks.Framework.IO.Csv;
using P31RestKit;


public partial class Calculator : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so S is null until then and points at the most recently woken calculator.
	/// </summary>
	private static Calculator _thisInstance;
	public static Calculator S { get { return _thisInstance; } }

	/// <summary>
	/// Raised by ClearTapped after the running value is cleared.
	/// </summary>
	public static event Action ClearTappedEvent;
	/// <summary>
	/// Raised with the tapped button before its numeral is applied to the running value.
	/// </summary>
	public static event Action<NumeralButton> NumeralTappedEvent;
	/// <summary>
	/// Carries the toggle found as this object's child named after the operation ("Add", "Subtract"
	/// or "Multiply").
	/// </summary>
	public static event Action<UIStateToggleBtn> MathButtonTappedEvent;
	
	/// <summary>
	/// Loaded by Reset and RestoreState; Deal instantiates it, so one of them must have run first.
	/// </summary>
	UnityEngine.Object _numeralPrefab;
	/// <summary>
	/// Length counts the slots and doubles as the "nothing selected" value written by SaveState.
	/// </summary>
	public enum CardSlot { TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight, Length }
	/// <summary>
	/// Null after every numeral is applied, so each operation joins exactly one further numeral.
	/// </summary>
	string _currentOperation;


	/// <summary>
	/// Set on a calculord; when it is already set at the next calculord, _isDoubleCalculord becomes
	/// true. Both are cleared when the human turn starts.
	/// </summary>
	bool _isCalculord;
	bool _isDoubleCalculord;
	/// <summary>
	/// While true, numerals and operations are ignored and allocatedPoints reads 0, until
	/// _clearRunningValue resets it.
	/// </summary>
	bool _isOverloaded;
	/// <summary>
	/// The number of disabled numerals, recounted after every tap and again when a card is used.
	/// </summary>
	int _numeralsUsedThisOperation;
	int _numeralsUsedThisTurn;
	/// <summary>
	/// The last numeral tapped; cleared whenever the running value is cleared or a card is used.
	/// </summary>
	GameObject _selectedNumeralGO;

	/// <summary>
	/// Reset points these at the layout children "Card 1" to "Card 9"; Deal and RestoreState
	/// replace them with NumeralButton objects, and a null entry means an empty slot.
	/// </summary>
	Dictionary<CardSlot, GameObject> _cardSlotGOs;
	GameObject _operand1GO;
	
	int _spawningNumerals;
	
	/// <summary>
	/// The deck holds the numerals themselves. The draw pile holds the deck positions still to deal.
	/// </summary>
	List<string> _deck;          // All card numerals (the full deck)
	/// <summary>
	/// Holds indices into _deck, not numerals; Deal takes from the front.
	/// </summary>
	List<int> _drawPile;         // Drawn from this pile when dealing cards
	CardSlot _maxPosition;
	int? _runningValue;          // The number made so far, null before the first numeral
	/// <summary>
	/// Example: 9 times 12 gives 108, which is over 99, so NumeralTapped overloads.
	/// </summary>
	public const int MaxPoints = 99; // The most the display holds; past it the calculator overloads
	/// <summary>
	/// AddLockedNumerals appends these numerals last, so they are the indices from _deck.Count -
	/// _lockedNumerals up. A 30-numeral deck with 3 locked has indices 30 to 32 locked.
	/// </summary>
	int _lockedNumerals;         // How many of the deck's last entries are locked

	/// <summary>
	/// The numeral deck used when the player has not chosen one.
	/// </summary>
	public const string DefaultDeckName = "Player";
	public GameObject selectedCalculatorMarkHumian;
	public GameObject _numberSpaceGO;
	public GameObject _deckNumeralsGO;
	public GameObject _equationContainerGO;
	tk2dSpriteAnimator _characterAnim;
	/// <summary>
	/// Character icons a numeral can carry, by character index.
	/// </summary>
	string[] _characters = { "Alpha", "Beta", "Gamma", "Circle", "Triangle", "Square", "AlphaBeta", "BetaGamma", "AlphaGamma", "All" };

	/// <summary>
	/// Returns the list itself, so a NumeralButton given it in RestoreState shares the same deck.
	/// </summary>
	public List<string> deck
	{
		get { return _deck; }
	}

	/// <summary>
	/// Plain numerals carry no character icon.
	/// </summary>
	int _getCharacterForNumeral( int numeral )
	{
		// Returns the same value for every numeral, so the character checks in RestoreState see no
		// character.
		return NumeralButton.permanentlyDisabledCharacter;
	}

	/// <summary>
	/// The number made so far: the points a card may spend.
	/// </summary>
	public int allocatedPoints
	{
		// Example: 7 + 5 gives 12. Before the first numeral the value is null and reads as 0.
		get { return _isOverloaded ? 0 : _runningValue ?? 0; }
	}

	public void SpendPoints( int points )
	{
		// A null running value stays null under the lifted subtraction.
		_runningValue -= points;
		_showEquation();
	}

	public int activePointsCost()
	{
		// Returns how many numerals the current operation used, not a point total. Three tapped
		// numerals cost 3.
		return _numeralsUsedThisOperation;
	}


	#region Properties
	public bool isCalculord
	{
		set { _isCalculord = value; }
	}
	
	
	public bool isDoubleCalculord
	{
		set { _isDoubleCalculord = value; }
	}
	
	
	public bool isOverloaded
	{
		set { _isOverloaded = value; }
	}
	
	
	public int numeralsUsedThisOperation
	{
		set { _numeralsUsedThisOperation = value; }
	}
	
	
	public int numeralsUsedThisTurn
	{
		set { _numeralsUsedThisTurn = value; }
	}
	
	
	public GameObject selectedNumeralGO
	{
		set { _selectedNumeralGO = value; }
	}
	
	
	CardSlot maxPosition
	{
		set { _maxPosition = value; }
	}
	#endregion


	#region Events
	/// <summary>
	/// Paired with OnDisable, so a disabled calculator neither redeals nor scores card use.
	/// </summary>
	public void OnEnable()
	{
		// Listen for the TurnStartedEvent
		TurnManager.TurnStartedEvent += TurnStartedEventHandler;

		// Listen for the CardSuccessfullyUsedEvent
		Battlefield.CardSuccessfullyUsedEvent += CardSuccessfullyUsedEventHandler;
	}


	public void OnDisable()
	{
		// Stop listening for the TurnStartedEvent
		TurnManager.TurnStartedEvent -= TurnStartedEventHandler;

		// Stop listening for the CardSuccessfullyUsedEvent
		Battlefield.CardSuccessfullyUsedEvent -= CardSuccessfullyUsedEventHandler;
	}
	#endregion


	#region Initialization
	public void Awake()
	{
		_thisInstance = this;
		// Pre-heat the tk2dSpriteAnimator
		tk2dSpriteAnimator animator = selectedCalculatorMarkHumian.GetComponent<tk2dSpriteAnimator>();
		// Stopping and then playing restarts the selection mark's animation from its first frame.
		animator.Stop();
		animator.Play();
	}


	/// <summary>
	/// The order matters: the deck is loaded, then locked numerals are appended, and only then is
	/// the draw pile built, so the pile covers the locked tail indices.
	/// </summary>
	public void Reset()
	{
		// Load the current deck
		string deckName = SaveLoad.LoadString( SaveKeys.playerprCurrentDeckName, DefaultDeckName );
		LoadPlayerPrefDeck( deckName );
		Debug.Log( "DECK CALCULATOR: " + Time.time );
		
		_numeralPrefab = ResourceCache.ResourceWith( "Numerals/sprt_numeral" );
		_operand1GO = _numberSpaceGO.FindChild( "Operand 1" );
		
		_cardSlotGOs = new Dictionary<CardSlot, GameObject>();
		// Slots map row by row: TopLeft is "Card 1" and BottomRight is "Card 9".
		_cardSlotGOs[CardSlot.TopLeft] = _numberSpaceGO.FindChild( "Card 1" );
		_cardSlotGOs[CardSlot.TopCenter] = _numberSpaceGO.FindChild( "Card 2" );
		_cardSlotGOs[CardSlot.TopRight] = _numberSpaceGO.FindChild( "Card 3" );
		
		_cardSlotGOs[CardSlot.MiddleLeft] = _numberSpaceGO.FindChild( "Card 4" );
		_cardSlotGOs[CardSlot.MiddleCenter] = _numberSpaceGO.FindChild( "Card 5" );
		_cardSlotGOs[CardSlot.MiddleRight] = _numberSpaceGO.FindChild( "Card 6" );
		
		_cardSlotGOs[CardSlot.BottomLeft] = _numberSpaceGO.FindChild( "Card 7" );
		_cardSlotGOs[CardSlot.BottomCenter] = _numberSpaceGO.FindChild( "Card 8" );
		_cardSlotGOs[CardSlot.BottomRight] = _numberSpaceGO.FindChild( "Card 9" );

		// Must come before CopyDeckAsDrawPile, which uses _lockedNumerals to find the locked tail.
		AddLockedNumerals();
		// A fresh, empty pile, because CopyDeckAsDrawPile appends and checks what the pile already
		// holds.
		_drawPile = new List<int>();
		CopyDeckAsDrawPile();
		_clearRunningValue();
	}


	public void SaveState( ES2Writer writer )
	{
		// Writes the selected button's slot, or Length when nothing is selected.
		writer.Write( _selectedNumeralGO ? _selectedNumeralGO.GetComponent<NumeralButton>().cardSlot : CardSlot.Length, "selectedNumeralGO" );

		for( int i = 0; i < (int)CardSlot.Length; i++ )
		{
			CardSlot cardSlot = (CardSlot)i;
			// The null flag comes first so RestoreState knows whether the three button keys for
			// this slot follow.
			writer.Write( _cardSlotGOs[cardSlot] == null, "cardSlotGONull-" + cardSlot );
			if( _cardSlotGOs[cardSlot] != null )
			{
				NumeralButton numeralButton = _cardSlotGOs[cardSlot].GetComponent<NumeralButton>();
				writer.Write( numeralButton.card, "numeral-" + cardSlot );
				writer.Write( numeralButton.state, "cardSlotGO-" + cardSlot );
				writer.Write( numeralButton.locked, "locked-" + cardSlot );
			}
			
			// Write our draw pile
			// Each slot writes the draw pile entry at its own index, so the draw pile must hold at
			// least nine entries.
			writer.Write( _drawPile[i], "drawPile-" + i );
		}
	}


	/// <summary>
	/// Reads back the keys SaveState wrote, building a new NumeralButton for each slot saved as
	/// non-null.
	/// </summary>
	public void RestoreState( ES2Reader reader )
	{
		CardSlot selectedCardSlot = (CardSlot)reader.Read<int>( "selectedNumeralGO" );
		// The tap runs on the slot objects as they are before the loop below rebuilds them.
		if( selectedCardSlot != CardSlot.Length ) // (If you had a numeral selected when you saved...)
		{
			TapNumeralButton( selectedCardSlot );
		}
		
		_numeralPrefab = ResourceCache.ResourceWith( "Numerals/sprt_numeral" );
		
		for( int i = 0; i < (int)CardSlot.Length; i++ )
		{
			CardSlot cardSlot = (CardSlot)i;
			if( !reader.Read<bool>( "cardSlotGONull-" + cardSlot ) )
			{
				// Instantiate the numeral button prefab for this slot
				GameObject numeralButtonGO = Debugging.ThrowingInstantiate( _numeralPrefab, Vector3.zero, Quaternion.identity ) as GameObject;
				Vector3 position = _cardSlotGOs[cardSlot].transform.position;
				_cardSlotGOs[cardSlot] = numeralButtonGO;
				numeralButtonGO.transform.parent = _numberSpaceGO.transform;
				numeralButtonGO.transform.position = position;
				// The skin recolours this numeral's own sprite, not the prefab's
				tk2dSprite numeralSprite = numeralButtonGO.FindChild( "sprite" ).GetComponent<tk2dSprite>();
				
				// Load the properties of the NumeralButton
				NumeralButton numeralButton = numeralButtonGO.GetComponent<NumeralButton>();
				numeralButton.card = reader.Read<int>( "numeral-" + cardSlot );
				numeralButton.cardSlot = cardSlot;
				numeralButton.state = reader.Read<NumeralButton.State>( "cardSlotGO-" + cardSlot );
				numeralButton.locked = reader.Read<bool>( "locked-" + cardSlot );
				numeralButtonGO.name = "Card " + ( i + 1 );
				// A Hidden button is hidden again; any other saved state is enabled only if it was
				// Enabled.
				if( numeralButton.state == NumeralButton.State.Hidden ) numeralButton.Hide(); else numeralButton.Enable( numeralButton.state == NumeralButton.State.Enabled );
				
				// Set the text of the numberLabel
				tk2dTextMesh numberLabel = numeralButtonGO.FindChild( "number_label" ).GetComponent<tk2dTextMesh>();
				numberLabel.text = numeralButton.card.ToString();

				// Position the character label
				foreach( Transform child in _deckNumeralsGO.transform )
				{
					foreach( Transform grandchild in child )
					{
						NumeralButton numeralButtonGrandchild = grandchild.gameObject.GetComponent<NumeralButton>();
						int grandchildCharacter = _getCharacterForNumeral( numeralButtonGrandchild.card );
						if( grandchildCharacter != NumeralButton.permanentlyDisabledCharacter )
						{
							if( !numeralButtonGrandchild.locked )
							{
								grandchild.gameObject.SetActive( false );
							}
						}
					}
				}
	
				tk2dSpriteAnimator animator = numeralButton.characterAnimator;
				int character = _getCharacterForNumeral( numeralButton.card );
				// Only character indices inside _characters get an icon; other buttons have their
				// animator stopped below.
				if( character >= 0 && character < _characters.Length ) // Skip blanks mapped to negative numbers and numbers never to be shown (saved for last)
				{
					numeralButtonGO.FindChild( "label" ).SetActive( true );
					animator.transform.parent.localScale = new Vector3(1.53f, 3, 1 );
										
					// Play the appropriate animation
					switch( character )
					{
						case 0:
							animator.Play( "AnimHumiaIconAlpha" );
							break;
						
						case 1:
							animator.Play( "AnimHumiaIconBeta" );
							break;
						
						case 2:
							animator.Play( "AnimHumiaIconGamma" );
							break;
						
						case 3:
							animator.Play( "AnimEnemyCircleIcon" );
							break;
						
						case 4:
							animator.Play( "AnimEnemyTriangleIcon" );
							break;
						
						case 5:
							animator.Play( "AnimEnemySquareIcon" );
							break;
						
						case 6:
							animator.Play( "AnimHumiaIconAlphaBeta" );
							break;
						
						case 7:
							animator.Play( "AnimHumiaIconBetaGamma" );
							break;
						
						case 8:
							animator.Play( "AnimHumiaIconAlphaGamma" );
							break;
						
						case 9:
							animator.Play( "AnimHumiaIconAll" );
							break;
					}

					if( character == 6 || character == 7 || character == 8 )
					{
						Debugging.GetComponent<tk2dSprite>( _cardSlotGOs[cardSlot] ).color = new Color( 255f / 255, 255f / 255, 255 / 255 );
					}
					else if( character == 9 )
					{
						// An All numeral gets a scrambler keyed to its numeral, and its
						// Multi_Label is placed relative to the slot.
						tk2dSpriteScrambler spriteScrambler = _cardSlotGOs[cardSlot].FindChild( "sprite" ).AddComponent<tk2dSpriteScrambler>();
						spriteScrambler.turnedOn = numeralButton.card;
						tk2dSprite multiLabel = numeralButtonGO.FindChild( "Multi_Label" ).GetComponent<tk2dSprite>();
						multiLabel.transform.position = _cardSlotGOs[cardSlot].transform.position - new Vector3( 8, 0, 40 );
						tk2dSpriteAnimator allMultiAnimator = multiLabel.GetComponent<tk2dSpriteAnimator>();
						allMultiAnimator.Play();
					}
					else
					{
						Debugging.GetComponent<tk2dSprite>( _cardSlotGOs[cardSlot] ).color = new Color( 255f / 255, 255f / 255, 255 / 255 );
					}
	
					// && binds tighter than ||, so this covers characters 0 to 2 and 6 to 9.
					if( character >=0 && character < 3 || character == 6 || character == 7 || character == 8 || character == 9 )
					{
						animator.transform.localScale = new Vector3( 1.4f, 1.4f, 1 );
	
						tk2dSpriteScrambler spriteScrambler = animator.gameObject.GetComponent<tk2dSpriteScrambler>();
						if( spriteScrambler != null )
						{
							spriteScrambler.turnedOn = numeralButton.card;
						}
					}
	
					// The skin applies only to characters 0 to 2, and only when both saved values
					// are positive.
					int bravoSelectedCards = ES2.Load<int>( "bravo" );
					int multiMask = SaveLoad.LoadInt( SaveKeys.playerprBravoSkin );
					if( bravoSelectedCards > 0 && multiMask > 0 && character >= 0 && character < 3 )
					{
						tk2dSpriteCollectionData collection = ResourceCache.ResourceWith( "STREAMED_MM4:QuaroRio_Update_Collection/sprnumerals_clr" ) as tk2dSpriteCollectionData;
						int allMask = 0;
						// Sums 2^0 + 2^1 + 2^2, so allMask ends as 7.
						for( int j = 0; j < 3; j++ )
						{
							allMask += Mathf.FloorToInt(Mathf.Pow(2,j));
						}
	
						// The full mask is tested first, then pairs, then single bits; the first
						// branch whose bits are all set in multiMask wins.
						if( (multiMask & allMask) == allMask ) //7
						{
							tk2dSprite sprite = Debugging.GetComponent<tk2dSprite>( _cardSlotGOs[cardSlot] );
							// The sprite and border are swapped only when the slot's own numeral
							// sprite was found.
							if (numeralSprite != null)
							{
								sprite.SwitchCollectionAndSprite( collection, "numeral_grey_7" ); numeralSprite.color = new Color(0/255f,209/255f,255/255f,1);
								tk2dSprite border = _cardSlotGOs[cardSlot].Children().First().GetComponent<tk2dSprite>();
								border.SwitchCollectionAndSprite( collection, "numeral_brd_7" );
							}
							tk2dSpriteScrambler spriteScrambler = animator.gameObject.GetComponent<tk2dSpriteScrambler>();
							if( spriteScrambler != null )
							{
								// Tells the scrambler manager about the item so the recoloured
								// button is tracked again.
								tk2dSpriteScramblerManager.Instance.UpdateManagedItems( animator.gameObject.GetComponent<tk2dUIItem>() );
							}
						}
						else if( (multiMask & (int)BattleMgr.SkinCardMulticolorMask.AB) == (int)BattleMgr.SkinCardMulticolorMask.AB ) // AB //3
						{
							tk2dSprite sprite = Debugging.GetComponent<tk2dSprite>( _cardSlotGOs[cardSlot] );
							if (numeralSprite != null)
							{
								sprite.SwitchCollectionAndSprite( collection, "numeral_grey_6" );
								numeralSprite.color = new Color(255/255f, 157/255f, 0/255f,1);
								tk2dSprite border = _cardSlotGOs[cardSlot].Children().First().GetComponent<tk2dSprite>();
								border.SwitchCollectionAndSprite( collection, "numeral_brd_6" );
							}
							tk2dSpriteScrambler spriteScrambler = animator.gameObject.GetComponent<tk2dSpriteScrambler>();
							if( spriteScrambler != null )
							{
								tk2dSpriteScramblerManager.Instance.UpdateManagedItems( animator.gameObject.GetComponent<tk2dUIItem>() );
							}
						}
						else if( (multiMask & (int)BattleMgr.SkinCardMulticolorMask.BC) == (int)BattleMgr.SkinCardMulticolorMask.BC ) // BC //6
						{
							tk2dSprite sprite = Debugging.GetComponent<tk2dSprite>( _cardSlotGOs[cardSlot] );
							if (numeralSprite != null)
							{
								sprite.SwitchCollectionAndSprite( collection, "numeral_grey_5" );
								numeralSprite.color = new Color(248/255f, 69/255f, 170/255f,1);
								tk2dSprite border = _cardSlotGOs[cardSlot].Children().First().GetComponent<tk2dSprite>();
								border.SwitchCollectionAndSprite( collection, "numeral_brd_5" );
							}
							tk2dSpriteScrambler spriteScrambler = animator.gameObject.GetComponent<tk2dSpriteScrambler>();
							if( spriteScrambler != null )
							{
								tk2dSpriteScramblerManager.Instance.UpdateManagedItems( animator.gameObject.GetComponent<tk2dUIItem>() );
							}
						}
						else if( (multiMask & (int)BattleMgr.SkinCardMulticolorMask.AC) == (int)BattleMgr.SkinCardMulticolorMask.AC ) // AC //5
						{
							tk2dSprite sprite = Debugging.GetComponent<tk2dSprite>( _cardSlotGOs[cardSlot] );
							if (numeralSprite != null)
							{
								sprite.SwitchCollectionAndSprite( collection, "numeral_grey_4" );
								numeralSprite.color = new Color(182/255f, 56/255f, 224/255f,1);
								tk2dSprite border = _cardSlotGOs[cardSlot].Children().First().GetComponent<tk2dSprite>();
								border.SwitchCollectionAndSprite( collection, "numeral_brd_4" );
							}
							tk2dSpriteScrambler spriteScrambler = animator.gameObject.GetComponent<tk2dSpriteScrambler>();
							if( spriteScrambler != null )
							{
								tk2dSpriteScramblerManager.Instance.UpdateManagedItems( animator.gameObject.GetComponent<tk2dUIItem>() );
							}
						}
						else if( (multiMask & (int)BattleMgr.SkinCardMulticolorMask.A) == (int)BattleMgr.SkinCardMulticolorMask.A ) // A //1
						{
							tk2dSprite sprite = Debugging.GetComponent<tk2dSprite>( _cardSlotGOs[cardSlot] );
							if (numeralSprite != null)
							{
								sprite.SwitchCollectionAndSprite( collection, "numeral_grey_1" );
								numeralSprite.color = new Color(255/255f, 209/255f, 0/255f,1);
								tk2dSprite border = _cardSlotGOs[cardSlot].Children().First().GetComponent<tk2dSprite>();
								border.SwitchCollectionAndSprite( collection, "numeral_brd_1" );
							}
							tk2dSpriteScrambler spriteScrambler = animator.gameObject.GetComponent<tk2dSpriteScrambler>();
							if( spriteScrambler != null )
							{
								tk2dSpriteScramblerManager.Instance.UpdateManagedItems( animator.gameObject.GetComponent<tk2dUIItem>() );
							}
						}
						else if( (multiMask & (int)BattleMgr.SkinCardMulticolorMask.B) == (int)BattleMgr.SkinCardMulticolorMask.B ) // B //2
						{
							tk2dSprite sprite = Debugging.GetComponent<tk2dSprite>( _cardSlotGOs[cardSlot] );
							if (numeralSprite != null)
							{
								sprite.SwitchCollectionAndSprite( collection, "numeral_grey_2" );
								numeralSprite.color = new Color(255/255f, 93/255f, 211/255f,1);
								tk2dSprite border = _cardSlotGOs[cardSlot].Children().First().GetComponent<tk2dSprite>();
								border.SwitchCollectionAndSprite( collection, "numeral_brd_2" );
							}
							tk2dSpriteScrambler spriteScrambler = animator.gameObject.GetComponent<tk2dSpriteScrambler>();
							if( spriteScrambler != null )
							{
								tk2dSpriteScramblerManager.Instance.UpdateManagedItems( animator.gameObject.GetComponent<tk2dUIItem>() );
							}
						}
						else if( (multiMask & (int)BattleMgr.SkinCardMulticolorMask.C) == (int)BattleMgr.SkinCardMulticolorMask.C ) // C //4
						{
							tk2dSprite sprite = Debugging.GetComponent<tk2dSprite>( _cardSlotGOs[cardSlot] );
							if (numeralSprite != null)
							{
								sprite.SwitchCollectionAndSprite( collection, "numeral_grey_3" );
								numeralSprite.color = new Color(142/255f, 19/255f, 180/255f,1);
								tk2dSprite border = _cardSlotGOs[cardSlot].Children().First().GetComponent<tk2dSprite>();
								border.SwitchCollectionAndSprite( collection, "numeral_brd_3" );
							}
							tk2dSpriteScrambler spriteScrambler = animator.gameObject.GetComponent<tk2dSpriteScrambler>();
							if( spriteScrambler != null )
							{
								tk2dSpriteScramblerManager.Instance.UpdateManagedItems( animator.gameObject.GetComponent<tk2dUIItem>() );
							}
						}
					}
	
					// Links to the shared deck, deck numerals and equation signs are set only for
					// numerals with a character.
					numeralButton._deck = deck;
					numeralButton._deckNumerals = _deckNumeralsGO;
					numeralButton._addSign = _equationContainerGO.Children().FirstOrDefault( c => c.name == "Add sign" );
					numeralButton._subtractSign = _equationContainerGO.Children().FirstOrDefault( c => c.name == "Subtract sign" );
	
				}
				else
				{
					animator.Stop();
				}

				// Select the the ith card slot to indicate which one is selected
				int savedSelectedSlot = reader.Read<int>( "selectedNumeralGO" );
				if( savedSelectedSlot == i )
				{
					selectedNumeralGO = numeralButtonGO;
				}
			}
			else _cardSlotGOs[cardSlot] = null;
			
			// Restore our draw pile
			_drawPile[i] = reader.Read<int>( "drawPile-" + i );
		}
		// The pile holds what was saved; the next deal refills it, leaving out the locked numerals on the calculator
		_drawPile.RemoveRange( (int)CardSlot.Length, _drawPile.Count - (int)CardSlot.Length );
	}
	#endregion


	// The deck's numerals as the deck editor saved them, else the numeral table's default deck
	public void LoadPlayerPrefDeck( string deckName )
	{
		// The deck editor saves under the deck name plus "Numerals"; otherwise the numeral table's
		// default deck is used.
		_deck = ES2.Exists( deckName + "Numerals" ) ? The.S.deckMgr.LoadDeck( deckName + "Numerals" ) : _numbersOf( DefaultDeckName );
	}


	// The numerals of the commander fought: locked, one spent stays hidden in its slot till next turn
	void AddLockedNumerals()
	{
		// The commander's name is compared with the table's commander column after spaces and dots
		// are stripped; a row "A B." matches "AB".
		List<string> locked = _numbersOf( GameMgr.S.opposingCommander.ToString() );
		_lockedNumerals = locked.Count;
		_deck.AddRange( locked );
	}


	List<string> _numbersOf( string commander )
	{
		return CsvMgr.S.numbers.Cast<CsvNumber>().Where( row => row.commander.Replace( " ", "" ).Replace( ".", "" ) == commander ).Select( row => row.number ).ToList();
	}


	// A locked numeral never leaves the calculator: a refill leaves out one on it or still waiting in the pile
	void CopyDeckAsDrawPile()
	{
		// Values of locked numerals now in slots. Remove below consumes one per match, so
		// duplicates are counted.
		List<int> lockedOnCalculator = _numerals().Where( n => n.locked ).Select( n => n.card ).ToList();
		List<int> positions = Enumerable.Range( 0, _deck.Count ).ToList();
		// Only the locked tail is filtered, and the && short-circuit means other positions never
		// touch the list. A locked position is dropped if it is already in the pile or matches a
		// locked numeral on the calculator. Two locked 5s with one 5 showing drops only one
		// position.
		positions.RemoveAll( i => i >= _deck.Count - _lockedNumerals && ( _drawPile.Contains( i ) || lockedOnCalculator.Remove( Convert.ToInt32( _deck[i] ) ) ) );
		// Random sort keys shuffle the new positions, and they go after any entries left, which
		// are drawn first.
		_drawPile.AddRange( positions.OrderBy( i => UnityEngine.Random.value ) );
	}


	public void Deal()
	{
		for( int i = 0; i < (int)CardSlot.Length; i++ )
		{
			CardSlot cardSlot = (CardSlot)i;
			// Only empty slots are filled; a slot object without a NumeralButton counts as empty.
			if( _numeralIn( cardSlot ) != null ) continue;
			// SaveState writes nine draw pile entries
			if( _drawPile.Count <= (int)CardSlot.Length ) CopyDeckAsDrawPile();
			int deckIndex = _drawPile[0];
			_drawPile.RemoveAt( 0 );
			GameObject numeralButtonGO = Debugging.ThrowingInstantiate( _numeralPrefab, Vector3.zero, Quaternion.identity ) as GameObject;
			numeralButtonGO.transform.parent = _numberSpaceGO.transform;
			numeralButtonGO.transform.position = _numberSpaceGO.FindChild( "Card " + ( i + 1 ) ).transform.position;
			numeralButtonGO.name = "Card " + ( i + 1 );
			NumeralButton numeralButton = numeralButtonGO.GetComponent<NumeralButton>();
			numeralButton.cardSlot = cardSlot;
			// Numerals drawn from the appended commander tail are locked.
			numeralButton.locked = deckIndex >= _deck.Count - _lockedNumerals;
			// Deck entries are strings; Convert.ToInt32 throws on one that is not an integer.
			numeralButton.card = Convert.ToInt32( _deck[deckIndex] );
			_cardSlotGOs[cardSlot] = numeralButtonGO;
		}
	}


	public void Purge( CardSlot cardSlot )
	{
		// An empty slot gives null here, so callers must pass a filled slot.
		_numeralIn( cardSlot ).Purge();
	}


	public void ClearTapped()
	{
		LogMgr.S.Debugg( "Calculator - ClearTapped" );
		// Only Disabled numerals, the ones tapped into the running value, are reset and
		// re-enabled; Hidden ones stay as they are.
		foreach( NumeralButton numeralButton in _numerals( NumeralButton.State.Disabled ) )
		{
			ResetNumeralInSlot( numeralButton.cardSlot );
			EnableNumeralInSlot( numeralButton.cardSlot );
		}
		_clearRunningValue();
		if( ClearTappedEvent != null ) ClearTappedEvent();
	}


	public void AddTapped()
	{
		_operationTapped( "Add" );
	}


	public void SubtractTapped()
	{
		_operationTapped( "Subtract" );
	}


	public void MultiplyTapped()
	{
		_operationTapped( "Multiply" );
	}


	void _operationTapped( string operation )
	{
		// Ignored before the first numeral and while overloaded; a second operation tap replaces
		// the pending one.
		if( _runningValue == null || _isOverloaded ) return;
		_currentOperation = operation;
		_showEquation();
		if( MathButtonTappedEvent != null ) MathButtonTappedEvent( gameObject.FindChild( operation ).GetComponent<UIStateToggleBtn>() );
	}


	public void TapNumeralButton( CardSlot cardSlot )
	{
		NumeralTapped( _cardSlotGOs[cardSlot] );
	}


	// The numeral starts the running value or joins it by the operation set
	public void NumeralTapped( GameObject go )
	{
		NumeralButton numeralButton = go.GetComponent<NumeralButton>();
		// The tap is ignored unless the button is Enabled, the calculator is not overloaded, and,
		// after the first numeral, an operation is pending. So 4 then 6 without an operation
		// ignores the 6.
		if( numeralButton == null || numeralButton.state != NumeralButton.State.Enabled || _isOverloaded || ( _runningValue != null && _currentOperation == null ) ) return;
		LogMgr.S.Debugg( "Calculator - NumeralTapped: " + numeralButton.card );
		selectedNumeralGO = go;
		if( NumeralTappedEvent != null ) NumeralTappedEvent( numeralButton );
		int numeral = numeralButton.card;
		// Example: 4, Add, 6 gives 10; Multiply, 12 then gives 120, and the check below overloads.
		if( _currentOperation == "Add" ) _runningValue += numeral;
		else if( _currentOperation == "Subtract" ) _runningValue -= numeral;
		else if( _currentOperation == "Multiply" ) _runningValue *= numeral;
		else _runningValue = numeral;
		_currentOperation = null;
		// Disabling marks the numeral as spent, so it cannot be tapped twice and is counted below.
		DisableNumeralInSlot( numeralButton.cardSlot );
		numeralsUsedThisOperation = _numerals( NumeralButton.State.Disabled ).Count;
		_showEquation();
		// A null running value compares false, so an empty calculator never overloads.
		if( _runningValue > MaxPoints ) Overload();
	}


	public void EnableNumeralInSlot( CardSlot cardSlot )
	{
		_numeralIn( cardSlot ).Enable( true );
	}


	public void DisableNumeralInSlot( CardSlot cardSlot )
	{
		_numeralIn( cardSlot ).Enable( false );
	}


	public void ResetNumeralInSlot( CardSlot cardSlot )
	{
		_numeralIn( cardSlot ).Reset();
	}


	public void PurgeHiddenNumeralInSlot( CardSlot cardSlot )
	{
		NumeralButton numeralButton = _numeralIn( cardSlot );
		// Locked numerals stay hidden in their slot instead of being purged, so Deal does not
		// refill that slot.
		if( numeralButton.state == NumeralButton.State.Hidden && !numeralButton.locked ) numeralButton.Purge();
	}


	public void EnableAllNumerals()
	{
		// _numerals skips empty slots, so these bulk helpers never reach a null button.
		foreach( NumeralButton n in _numerals() ) EnableNumeralInSlot( n.cardSlot );
	}


	public void DisableAllNumerals()
	{
		foreach( NumeralButton n in _numerals() ) DisableNumeralInSlot( n.cardSlot );
	}


	public void ResetAllNumerals()
	{
		foreach( NumeralButton n in _numerals() ) ResetNumeralInSlot( n.cardSlot );
	}


	public void PurgeAllHiddenNumerals()
	{
		foreach( NumeralButton n in _numerals() ) PurgeHiddenNumeralInSlot( n.cardSlot );
	}


	public void PurgeAllNumerals()
	{
		foreach( NumeralButton n in _numerals() ) Purge( n.cardSlot );
	}


	public void TurnStartedEventHandler()
	{
		// The numerals are the player's: they are dealt again when the player's turn starts.
		if( BattleMgr.S.turnMgr.currentTeam != Team.Human ) return;
		// Flags and counts are reset first, then the value is cleared and numerals reset and
		// enabled; Deal runs last so it fills only the slots emptied by purging.
		isCalculord = false;
		isDoubleCalculord = false;
		numeralsUsedThisTurn = 0;
		BattleMgr.S.calculordRatingMgr.ResetTurn();
		_clearRunningValue();
		ResetAllNumerals();
		EnableAllNumerals();
		Deal();
	}


	public void ClearSelectedNumeral()
	{
		selectedNumeralGO = null;
	}


	// The running value's numerals are spent on the card; spending every numeral dealt is a calculord.
	// A card paid from the points left spends no numerals, so it makes no calculord again.
	public void CardSuccessfullyUsedEventHandler( Card card )
	{
		LogMgr.S.Debugg( "Calculator - CardSuccessfullyUsedEventHandler" );
		// Recounted here because the tapped numerals are disabled until this handler hides them.
		numeralsUsedThisOperation = _numerals( NumeralButton.State.Disabled ).Count;
		foreach( NumeralButton n in _numerals( NumeralButton.State.Disabled ) ) n.Hide();
		// Hidden unlocked numerals are purged, so their slots are empty for the next Deal; locked
		// ones stay.
		PurgeAllHiddenNumerals();
		ClearSelectedNumeral();
		numeralsUsedThisTurn = _numeralsUsedThisTurn + _numeralsUsedThisOperation;
		BattleMgr.S.calculordRatingMgr.numeralsUsed = _numeralsUsedThisTurn;
		// A calculord needs at least one numeral spent and no enabled numeral left. Reaching a
		// second in one turn, while _isCalculord is still set, makes it double.
		if( _numeralsUsedThisOperation > 0 && _numerals( NumeralButton.State.Enabled ).Count == 0 )
		{
			isDoubleCalculord = _isCalculord;
			isCalculord = true;
			BattleMgr.S.bonusMgr.doubleCalculordBonus = _isDoubleCalculord;
			BattleMgr.S.bonusMgr.ShowCalculordBonus();
		}
	}


	// Past MaxPoints the running value takes no more numerals and buys nothing until cleared
	public void Overload()
	{
		LogMgr.S.Debugg( "Calculator - Overload: " + _runningValue );
		isOverloaded = true;
		// Only the numerals in the running value, which are Disabled, show the overload sprite.
		foreach( NumeralButton n in _numerals( NumeralButton.State.Disabled ) ) n.overloadSprite.Show();
	}


	void _clearRunningValue()
	{
		_runningValue = null;
		_currentOperation = null;
		isOverloaded = false;
		numeralsUsedThisOperation = 0;
		ClearSelectedNumeral();
		_showEquation();
	}


	void _showEquation()
	{
		// A null running value shows as an empty string, since a null Nullable's ToString returns
		// "".
		_operand1GO.GetComponent<SpriteText>().Text = _runningValue.ToString();
		// Only the child named after the operation plus " sign" is shown; with no operation the
		// name looked for is just " sign".
		foreach( Transform sign in _equationContainerGO.transform ) sign.gameObject.SetActive( sign.name == _currentOperation + " sign" );
	}


	NumeralButton _numeralIn( CardSlot cardSlot )
	{
		// Gives null both for an empty slot and for a slot object without a NumeralButton.
		return _cardSlotGOs[cardSlot] == null ? null : _cardSlotGOs[cardSlot].GetComponent<NumeralButton>();
	}


	List<NumeralButton> _numerals( NumeralButton.State? state = null )
	{
		// With no state every button is returned; otherwise only those in that state.
		return _cardSlotGOs.Keys.Select( _numeralIn ).Where( n => n != null && ( state == null || n.state == state ) ).ToList();
	}
}
