/*
 * Plays tactic cards in battle. Play works out which lanes and teams a card hits, with a start
 * position for each, and assigns that map to one of the write-only position properties. Each
 * property's setter starts the matching coroutine. Runner cards move their runner through each
 * position in turn, phasers wait for the lane explosions, and Tube Seal seals lanes. Every path
 * then raises CardSuccessfullyUsedEvent with the card in play.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public partial class Tactics : MonoBehaviour
{
	public GameObject guerrillaStrikePrefab;
	private PackedSprite _guerrillaStrikeSprite = null;
	private LaneRunner _guerrillaStrikeLaneRunner = null;

	public GameObject strafingRunPrefab;
	private PackedSprite _strafingRunSprite = null;
	private LaneRunner _strafingRunLaneRunner = null;
	
	public GameObject medicDispatchPrefab;
	private PackedSprite _medicDispatchSprite = null;
	private LaneRunner _medicDispatchLaneRunner = null;

	public GameObject orbitalPhaserPrefab;
	private PackedSprite _orbitalPhaserSprite = null;

	/// <summary>
	/// Raised by _used once each card's effect has finished, with _cardInPlay as the argument.
	/// </summary>
	public static event Action<Card> CardSuccessfullyUsedEvent;

	private GameObject _quantumGO = null;	
	private GameObject _unstable1GO = null;
	private GameObject _unstable2GO = null;
	private GameObject _unstable3GO = null;
	
	/// <summary>
	/// Static, so it is shared by all instances. Reset replaces it with a new empty dictionary.
	/// </summary>
	private static Dictionary<string,int> _currentAutoSays;
	/// <summary>
	/// Set by Play. The coroutines read it for attackPoints, and _used passes it to the event.
	/// </summary>
	private Card _cardInPlay;


	/// <summary>
	/// Write-only. Assigning a position map starts the effect's coroutine at once; the map goes to
	/// the coroutine and is not stored.
	/// </summary>
	public Dictionary<LaneID,Dictionary<Team,Vector2>> unstablePhaserPositions
	{
		set
		{
			StartCoroutine( unstablePhaserCoroutine( value ) );
		}
	}


	public Dictionary<LaneID, Dictionary<Team,Vector2>> guerrillaStrikePositions
	{
		set
		{
			StartCoroutine( guerrillaStrikeCoroutine( value ) );
		}
	}


	public Dictionary<LaneID, Dictionary<Team,Vector2>> strafingRunPositions
	{
		set
		{
			StartCoroutine( strafingRunCoroutine( value ) );
		}
	}


	public Dictionary<LaneID, Dictionary<Team,Vector2>> tubeSealPositions
	{
		set
		{
			StartCoroutine( tubeSealCoroutine( value ) );
		}
	}


	public Dictionary<LaneID, Dictionary<Team,Vector2>> medicDispatchPositions
	{
		set
		{
			StartCoroutine( medicDispatchCoroutine( value ) );
		}
	}


	#region Public methods

	public GameObject unstable1GO
	{
		set
		{
			_unstable1GO = value;
		}
	}


	public GameObject unstable2GO
	{
		set
		{
			_unstable2GO = value;
		}
	}


	public GameObject unstable3GO
	{
		set
		{
			_unstable3GO = value;
		}
	}
	
	
	public GameObject quantumGO
	{
		set
		{
			_quantumGO = value;
		}
	}
	#endregion


	public void Awake()
	{
		// The phaser prefab starts hidden. The three runner prefabs supply the LaneRunner that
		// each runner effect moves.
		orbitalPhaserPrefab.SetActive( false );
		_guerrillaStrikeLaneRunner = guerrillaStrikePrefab.GetComponent<LaneRunner>();
		_strafingRunLaneRunner = strafingRunPrefab.GetComponent<LaneRunner>();
		_medicDispatchLaneRunner = medicDispatchPrefab.GetComponent<LaneRunner>();
	}


	public void Reset()
	{
		_currentAutoSays = new Dictionary<string, int>();
	}


	/// <summary>
	/// Plays the team's tactic card. Its targets are the lanes (the tapped one, a random one for the
	/// Unstable Phaser, the Tube for the Tube Seal, or every lane) and in each the teams it hits
	/// (the enemy; your own for the Medic Dispatch; both for the phasers), each with the place the
	/// effect starts from. Psychic Assault discards the enemy's hand.
	/// </summary>
	public void Play( Card card, LaneID laneID, Team team )
	{
		LogMgr.S.Debugg( "Tactics - Play: " + card.cardName + " " + laneID + " " + team );
		_cardInPlay = card;
		// The other side from the team that plays the card.
		Team enemy = team == Team.Human ? Team.Enemy : Team.Human;
		if( card.tacticTargetType == TacticTargetType.ENEMY_HAND )
		{
			// When the human plays it, cardHandYellow discards everything; otherwise cardHand gets
			// PsychicAssault.
			if( team == Team.Human ) BattleMgr.S.cardHandYellow.DiscardAll();
			else BattleMgr.S.cardHand.PsychicAssault();
			_used();
			return;
		}
		// The tapped lane is ignored and a random lane is picked. The int overload of Range
		// excludes its upper bound, so the result stays below LaneID.Length.
		if( card.cardName == "Unstable Phaser" ) laneID = (LaneID)UnityEngine.Random.Range( 0, (int)LaneID.Length );
		if( card.cardName == "Tube Seal" ) laneID = LaneID.Tube;
		// Any card whose name ends in "Phaser" hits both teams.
		bool phaser = card.cardName.EndsWith( "Phaser" );
		Dictionary<LaneID, Dictionary<Team, Vector2>> positions = new Dictionary<LaneID, Dictionary<Team, Vector2>>();
		for( int i = 0; i < (int)LaneID.Length; i++ )
		{
			// Cards that don't target ALL_LANES keep only the chosen lane.
			if( card.tacticTargetType != TacticTargetType.ALL_LANES && (LaneID)i != laneID ) continue;
			positions[(LaneID)i] = new Dictionary<Team, Vector2>();
			foreach( Team side in new[] { team, enemy } )
				if( phaser || ( side == team ) == ( card.cardName == "Medic Dispatch" ) ) positions[(LaneID)i][side] = new Vector2( 200 * i - 200, side == Team.Human ? -300 : 300 );
		}
		switch( card.cardName )
		{
			case "Guerrilla Strike": guerrillaStrikePositions = positions; break;
			case "Strafing Run": strafingRunPositions = positions; break;
			case "Medic Dispatch": medicDispatchPositions = positions; break;
			case "Tube Seal": tubeSealPositions = positions; break;
			// Any other card name, phasers included, goes to the unstable phaser effect.
			default: unstablePhaserPositions = positions; break;
		}
	}


	IEnumerator unstablePhaserCoroutine( Dictionary<LaneID, Dictionary<Team, Vector2>> positions )
	{
		// Explodes every targeted lane, waits until the sploder stops animating, then damages
		// targets by the card's attack points.
		foreach( LaneID laneID in positions.Keys ) BattleMgr.S.laneSploder.StartSplode( laneID );
		while( BattleMgr.S.laneSploder.isAnimating ) yield return null;
		_affect( positions, -_cardInPlay.attackPoints );
	}


	IEnumerator guerrillaStrikeCoroutine( Dictionary<LaneID, Dictionary<Team, Vector2>> positions )
	{
		// Not an iterator: it returns _run's enumerator, so the negative hp, meaning damage, is
		// fixed when the setter starts it.
		return _run( _guerrillaStrikeLaneRunner, positions, -_cardInPlay.attackPoints );
	}


	IEnumerator strafingRunCoroutine( Dictionary<LaneID, Dictionary<Team, Vector2>> positions )
	{
		return _run( _strafingRunLaneRunner, positions, -_cardInPlay.attackPoints );
	}


	IEnumerator tubeSealCoroutine( Dictionary<LaneID, Dictionary<Team, Vector2>> positions )
	{
		// Waits one frame, then seals each targeted team in each targeted lane; no troop is hit.
		yield return null;
		foreach( KeyValuePair<LaneID, Dictionary<Team, Vector2>> lane in positions )
			foreach( Team team in lane.Value.Keys ) Battlefield.S.SealLane( lane.Key, team );
		_used();
	}


	IEnumerator medicDispatchCoroutine( Dictionary<LaneID, Dictionary<Team, Vector2>> positions )
	{
		// The hp is positive, so _affect heals the card owner's troops.
		return _run( _medicDispatchLaneRunner, positions, _cardInPlay.attackPoints );
	}


	/// <summary>
	/// The runner crosses each targeted lane from each target's place, then the troops are hit.
	/// </summary>
	IEnumerator _run( LaneRunner runner, Dictionary<LaneID, Dictionary<Team, Vector2>> positions, int hp )
	{
		foreach( Dictionary<Team, Vector2> lane in positions.Values )
			foreach( Vector2 position in lane.Values )
			{
				// Runs happen one at a time, one per targeted team per lane, each waiting for the
				// previous run to finish. An empty map goes straight to _affect.
				runner.transform.localPosition = position;
				runner.StartRun();
				while( runner.isAnimating ) yield return null;
			}
		_affect( positions, hp );
	}


	/// <summary>
	/// Heals (hp above 0) or damages the troops of the targeted teams in the targeted lanes.
	/// </summary>
	void _affect( Dictionary<LaneID, Dictionary<Team, Vector2>> positions, int hp )
	{
		// Loops over a ToArray copy and skips null troops and those outside the targeted lane and
		// team. hp 3 heals 3; hp -3 calls TakeDamage(3); hp 0 takes the damage branch with 0.
		foreach( TroopSprite troop in Battlefield.S.ownedTroops.ToArray() )
		{
			if( troop == null || !positions.ContainsKey( troop.laneID ) || !positions[troop.laneID].ContainsKey( troop.team ) ) continue;
			if( hp > 0 ) troop.Heal( hp );
			else troop.TakeDamage( -hp );
		}
		// Raised once per card, after all troops have been handled.
		_used();
	}


	void _used()
	{
		if( CardSuccessfullyUsedEvent != null ) CardSuccessfullyUsedEvent( _cardInPlay );
	}
}
