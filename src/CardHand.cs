using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


public partial class CardHand : MonoBehaviour
{
	public Team team;
	public enum CardSlot { TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight, Length }


	Dictionary<CardSlot, GameObject> _cardSlotGOs;
	int _cardsUsedThisTurn;


	List<PackedSprite> _cardHolograms;
	/// <summary>
	/// The hand's card case, holding the alpha (player) and bravo (enemy) case sprites.
	/// </summary>
	public GameObject _cardHandGO;


	#region Properties
	public int cardsUsedThisTurn
	{
		set { _cardsUsedThisTurn = value; }
	}


	public List<PackedSprite> cardHolograms
	{
		set { _cardHolograms = value; }
	}
	#endregion


	#region Initialization
	public void Awake()
	{
		_cardSlotGOs = new Dictionary<CardSlot, GameObject>();
		_cardHolograms = new List<PackedSprite>();
	}


	/// <summary>
	/// Starts the turn's hand: the cards of the last hand all go to the discard pile first, so a
	/// reshuffle while drawing takes them in once; then every slot gets the next card of the team's
	/// draw pile, dealt.
	/// </summary>
	public void Reset()
	{
		_cardsUsedThisTurn = 0;
		_cardHolograms.Clear();
		List<GameObject> discardPile = BattleMgr.S.cardPileMgr.discardPiles[team];
		foreach( GameObject oldCardGO in _cardSlotGOs.Values ) if( !discardPile.Contains( oldCardGO ) ) discardPile.Add( oldCardGO );
		for( int i = 0; i < (int)CardSlot.Length; i++ )
		{
			CardSlot cardSlot = (CardSlot)i;
			GameObject cardGO = BattleMgr.S.cardPileMgr.DrawCard( team );
			cardGO.transform.parent = transform;
			cardGO.name = cardSlot.ToString();
			_cardSlotGOs[cardSlot] = cardGO;
			DealCard( cardSlot );
		}
	}


	public void SaveState( ES2Writer writer )
	{
		// The key includes the team, for example "cardsUsedThisTurn-Human", so both hands can be
		// saved in one file without clashing.
		writer.Write( _cardsUsedThisTurn, "cardsUsedThisTurn" + "-" + team );
		writer.Write( _cardSlotGOs.ToDictionary( pair => pair.Key, pair => CardPileManager.CardNameOf( pair.Value, team ) ), "cards-" + team );
		writer.Write( _cardSlotGOs.Keys.Where( cardSlot => _cardSlotGOs[cardSlot].activeSelf ).ToList(), "shownCards-" + team );
	}


	public void RestoreState( ES2Reader reader )
	{
		_cardsUsedThisTurn = reader.Read<int>( "cardsUsedThisTurn" + "-" + team );
		// Every card is dealt, so the case has a hologram per slot; the discarded are hidden again.
		List<CardSlot> shownCards = reader.Read<List<CardSlot>>( "shownCards-" + team );
		foreach( KeyValuePair<CardSlot, string> pair in reader.Read<Dictionary<CardSlot, string>>( "cards-" + team ) )
		{
			GameObject cardGO = BattleMgr.S.cardPileMgr.MakeCard( pair.Value, team );
			cardGO.transform.parent = transform;
			cardGO.name = pair.Key.ToString();
			_cardSlotGOs[pair.Key] = cardGO;
			DealCard( pair.Key );
			cardGO.SetActive( shownCards.Contains( pair.Key ) );
		}
	}
	#endregion

	
	/// <summary>
	/// Deals the card sitting in the slot's own GameObject, with the animation played.
	/// </summary>
	public void DealCard( CardSlot cardSlot )
	{
		// Deal to indicated position
		DealCard( _cardSlotGOs[cardSlot], cardSlot );
	}
	
	
	/// <summary>
	/// The card is always looked up by cardSlot. The cardGO argument is not read here.
	/// </summary>
	public void DealCard( GameObject cardGO, CardSlot cardSlot, bool animate = true )
	{
		CombatCard combatCard = _cardSlotGOs[cardSlot].GetComponent<CombatCard>();
		combatCard.blindCard.Deal();
		
		if( animate )
		{
			// Animate the deal
			combatCard.blindCard.PlayDealSFX();
			tk2dSpriteAnimator animator = combatCard.animators["deal"];
			
			GameObject cardCaseGO;
			if( team == Team.Human )
			{
				// The card case differs by team. The deal animation takes the case's colour so the
				// card blends into the hand it belongs to.
				cardCaseGO = _cardHandGO.FindChild( "sprt_card_hand_alpha" );
			}
			else
			{
				cardCaseGO = _cardHandGO.FindChild( "sprt_card_hand_bravo" );
			}

			// LUG FIX: fixing card deal anim to mask card positions
			// Resets the animator to the slot's origin before playing, so the deal starts from the
			// masked card position.
			animator.gameObject.transform.localPosition = new Vector3( 0, 0, 0);
			animator.transform.parent.GetComponent<tk2dSprite>().color = cardCaseGO.GetComponent<tk2dSprite>().color;
			
			
			FXController.ShowSparks( cardCaseGO );
			
			SoundMgr.S.PlayOneShot(SoundMgr.SoundName.GenerateCard);
			
			animator.Play( "anim_card_deal" );
		}
		
		
		// Add hologram to card case
		_cardHolograms.Add( combatCard.cardCaseHologramPackedSprite );
	}


	public void Discard( GameObject cardGO )
	{
		// Discard that cardGO!
		tk2dAnimatedSprite animatedSprite = cardGO.GetComponent<tk2dAnimatedSprite>();
		animatedSprite.spriteAnimator.Play( "anim_card_hand_discard" );
		
		
		CombatCard combatCard = cardGO.GetComponent<CombatCard>();
		combatCard.blindCard.Discard();
		cardGO.SetActive( false );

		// Remove hologram from card case
		_cardsUsedThisTurn++;
		PackedSprite hologram = _cardHolograms[_cardsUsedThisTurn - 1];
		hologram.GotoAndStop( "holo_card_hologram_used" );
	}



	public void DiscardAll()
	{
		StartCoroutine( _discardAll() );
	}
	
	
	IEnumerator _discardAll()
	{
		SoundMgr.S.Stop(SoundMgr.SoundName.Marching);
		SoundMgr.S.Stop(SoundMgr.SoundName.Marching);
		SoundMgr.S.Stop(SoundMgr.SoundName.Marching);

		// The first pass starts every discard animation at once. Cards are hidden only after the
		// wait below.
		foreach( GameObject cardGO in _cardSlotGOs.Values )
		{
			if( cardGO != null )
			{
				// Discard that cardGO!
				tk2dAnimatedSprite animatedSprite = cardGO.GetComponent<tk2dAnimatedSprite>();
				animatedSprite.spriteAnimator.Play( "anim_card_hand_discard" );
				
				
				CombatCard combatCard = cardGO.GetComponent<CombatCard>();
				combatCard.blindCard.Discard();
				
				// The extra discard clip plays only for a card whose flashback currently shows the
				// amalgamated clip. A null clip is skipped.
				if( combatCard.flashbackAnimator.CurrentClip != null )
				{
					if( combatCard.flashbackAnimator.CurrentClip.name == "anim_card_hand_flashback_amalgamated" )
					{
						combatCard.flashbackAnimator.Play( "anim_card_hand_amalgamated_discard" );
					}
				}
			}
		}
		
		float seconds = 1.3f; // (30 frames / 23 fps = 1.3s) + a 100 ms buffer, because we played in slow motion.
		yield return StartCoroutine( _pause( seconds ) );
		
		foreach( GameObject cardGO in _cardSlotGOs.Values )
		{
			if( cardGO != null )
			{
				// Cards are deactivated only after the wait, so the discard animations are not cut
				// short.
				cardGO.SetActive( false );
			}
		}
	}
	
	IEnumerator _pause( float seconds )
	{
		yield return new WaitForSeconds( seconds );
	}
	
	public void DisableAllCards()
	{
		foreach( GameObject cardGO in _cardSlotGOs.Values ) cardGO.GetComponent<tk2dUIItem>().enabled = false;
	}
	
	public void EnableAllCards()
	{
		// Every slot must hold a card here; an empty slot would fail on GetComponent.
		foreach( GameObject cardGO in _cardSlotGOs.Values )
		{
			
			tk2dUIItem button = cardGO.GetComponent<tk2dUIItem>();
			button.enabled = true;
		}
	}


	public void PsychicAssault()
	{
		// Discard that cardGO!
		foreach( GameObject cardGO in _cardSlotGOs.Values )
		{
		
			CombatCard combatCard = cardGO.GetComponent<CombatCard>();
			Card card = combatCard.blindCard.card;
			combatCard.blindCard.Discard();
			cardGO.SetActive( false );
		
			// Discard that cardGO!
			tk2dAnimatedSprite animatedSprite = cardGO.GetComponent<tk2dAnimatedSprite>();
			animatedSprite.spriteAnimator.Play( "anim_card_hand_discard" );
		
			// The flashback plays the discard clip of the card's lane.
			if( card.multiMode == Card.MultiMode.None ) // No match!
			{
				if( card.laneIDs.Contains( LaneID.Flank ) ) combatCard.flashbackAnimator.Play( "anim_card_hand_flashback_single_flank_discard" );
				else combatCard.flashbackAnimator.Play( "anim_card_hand_flashback_single_front_discard" );
			}
			else if( card.multiMode == Card.MultiMode.Duplex ) // Some matches...
			{
				// For Duplex cards the flank clip wins whenever any lane is Flank.
				if( card.laneIDs.Exists( v => v == LaneID.Flank ) )
				{
					combatCard.flashbackAnimator.Play( "anim_card_hand_flashback_single_flank_discard" );
				}
				else if( card.laneIDs.Exists( v => v == LaneID.Front ) )
				{
					combatCard.flashbackAnimator.Play( "anim_card_hand_flashback_single_front_discard" );
				}
			}
		}
	}
}
