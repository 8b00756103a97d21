using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using LumenWorks.Framework.IO.Csv;
using P31RestKit;


public partial class Battlefield : MonoBehaviour
{
	private static Battlefield _thisInstance;
	public static Battlefield S { get { return _thisInstance; } }

	/// <summary>
	/// Raised once the advancement phase ends; EndCombatContinueTapped starts that phase through
	/// _advance.
	/// </summary>
	public static event Action AdvancementPhaseFinishedEvent;
	public static event Action<Card> CardSuccessfullyUsedEvent;
	public GameObject troopBucketGO;
	public GameObject zonePrefab;
	public GameObject troopSpriteGO;
	public GameObject tubeSealPrefab;
	/// <summary>
	/// The scrolling layer of the field that the zones and seals are placed on.
	/// </summary>
	public GameObject scrollablesGO;

	/// <summary>
	/// Seal objects per team; SealLane appends a new object on each call, so the same team can hold
	/// several.
	/// </summary>
	public Dictionary<Team, List<GameObject>> tubeSeals;

	Dictionary<LaneID, Dictionary<ZoneID, Zone>> _zones;
	Dictionary<LaneID, Dictionary<Team, List<string>>> _activeEffects;
	List<TroopSprite> _casualties;
	Dictionary<LaneID, List<TroopSprite>> _validTargets;
	bool _isReady;
	Battlefield _zonesContainerGO;
	GameObject _systemStatusGO;
	Dictionary<LaneID, ZoneID> _zoneIDByLaneID;
	Field _field;
	List<TroopSprite> _ownedTroops;
	Card _cardThatWasUsed;


	#region Properties
	public Dictionary<LaneID, Dictionary<Team, List<string>>> activeEffects
	{
		set { _activeEffects = value; }
	}


	public List<TroopSprite> casualties
	{
		set { _casualties = value; }
	}


	public Dictionary<LaneID, List<TroopSprite>> validTargets
	{
		set { _validTargets = value; }
	}


	public bool isReady
	{
		set { _isReady = value; }
	}


	/// <summary>
	/// Every troop standing on the field, of both teams.
	/// </summary>
	public List<TroopSprite> ownedTroops
	{
		get { return _ownedTroops; }
		set { _ownedTroops = value; }
	}
	#endregion


	#region Events
	public void OnEnable()
	{
		// Listen for the TurnStartedEvent
		TurnManager.TurnStartedEvent += TurnStartedEventHandler;
	}


	public void OnDisable()
	{
		// Stop listening for the TurnStartedEvent
		TurnManager.TurnStartedEvent -= TurnStartedEventHandler;
	}
	#endregion


	#region Event handlers
	public void TurnStartedEventHandler()
	{
		// Find the card that was used
		Card card;
		// The card is processed only when one was actually used; a turn with no used card does
		// nothing here.
		if( takeCardThatWasUsed( out card ) )
		{
			// Process the card
			processCard( card );
		}
	}
	#endregion


	#region Initialization
	/// <summary>
	/// Reset creates these same collections again, so a fresh scene and a reloaded one both start
	/// with empty per-team seal lists and per-lane target lists.
	/// </summary>
	public void Awake()
	{
		_thisInstance = this;
		// Instantiate our Dictionaries and Lists since our Reset method is unable to because the Awake
		// method will come after it in the Script Execution Order
		tubeSeals = new Dictionary<Team, List<GameObject>>();
		tubeSeals[Team.Human] = new List<GameObject>();
		tubeSeals[Team.Enemy] = new List<GameObject>();

		_validTargets = new Dictionary<LaneID, List<TroopSprite>>();
		_validTargets[LaneID.Hallway] = new List<TroopSprite>();
		_validTargets[LaneID.Tube] = new List<TroopSprite>();
		_casualties = new List<TroopSprite>();

		_zonesContainerGO = this;
		_systemStatusGO = GameObject.Find( "SystemStatus" );
		_zones = new Dictionary<LaneID, Dictionary<ZoneID, Zone>>();
		_zones[LaneID.Hallway] = new Dictionary<ZoneID, Zone>();
		_zones[LaneID.Tube] = new Dictionary<ZoneID, Zone>();
		_zoneIDByLaneID = new Dictionary<LaneID, ZoneID>();
		_field = new Field();
		_ownedTroops = new List<TroopSprite>();
	}


	public void Start()
	{
		// Create zones
		for( int i = 0; i < (int)LaneID.Length; i++ )
		{
			LaneID laneID = (LaneID)i;

			// Create the zones for the lanes
			if( laneID == LaneID.Hallway )
			{
				// Create the Hallway zones
				for( int j = 0; j < (int)ZoneID.Length; j++ )
				{
					ZoneID zoneID = (ZoneID)j;
					Zone zone = _makeZone( laneID, zoneID, zonePrefab, _zonesContainerGO.scrollablesGO ).GetComponent<Zone>();
					_zones[laneID][zoneID] = zone;
					_updateHallwayZoneOrderFor( laneID, zoneID );

					// Temporary indented debugging code
					if( Config.debugModeUnlocked ) zone.gameObject.FindChild( "Health Zone Text" ).GetComponent<tk2dTextMesh>().text = j.ToString();
				}
			}
			else if( laneID == LaneID.Tube )
			{
				// Create the Tube All zone
				ZoneID zoneID = ZoneID.Zero;
				// The Tube has a single zone, ZoneID.Zero, which is stretched to cover the whole
				// lane.
				GameObject zoneGO = _makeZone( laneID, zoneID, zonePrefab, _zonesContainerGO.scrollablesGO );

				// Moves the zone down to y = -460 and triples its width. The border is stretched
				// 20 times in height to match.
				zoneGO.transform.localPosition = new Vector3( zoneGO.transform.localPosition.x, -460, zoneGO.transform.localPosition.z );
				zoneGO.transform.localScale = new Vector3( 3, 1, 1 );
				zoneGO.FindChild( "Border" ).GetComponent<tk2dSlicedSprite>().scale = new Vector3( 1, 20, 1 );

				Zone zone = zoneGO.GetComponent<Zone>();
				// The FX sit 271 units above the zone, at -460 + 271 = -189.
				zone.fxGO.transform.localPosition = new Vector3( zone.fxGO.transform.localPosition.x, -460 + 271, zone.fxGO.transform.localPosition.z );

				_zoneIDByLaneID[laneID] = zoneID;
				_zones[laneID][zoneID] = zone;

				// The speed flag is saved before the tube entrance move starts.
				SaveLoad.SaveBool( "speedState", true );
				StartCoroutine( _moveToTubeEntrance( zone, troopSpriteGO.GetComponent<TroopSprite>() ) );
			}
		}
		
		
		// Initialize our copy of the field from the player's actual field
		for( int i = 0; i < (int)LaneID.Length; i++ )
		{
			LaneID laneID = (LaneID)i;
			HashSet<ZoneID> zoneIDs = _field.GetZonesWith( laneID );
			foreach( ZoneID zoneID in zoneIDs )
			{
				// Initialize the FieldValue
				_field.SetAll( GetFieldValuesIn( laneID, zoneID ), laneID, zoneID );

				// Instantiate the troopSpriteGOs
				HashSet<Troop.Type> types = _field.GetTypesWith( laneID, zoneID );
				foreach( Troop.Type type in types )
				{

					int amount = _field.Get( type, laneID, zoneID );

					// Make them go for broke!
					Team homeAffinity = TroopSprite.GetOppositeAffinityFor( zoneID );

					// Creates one sprite per unit of troops in the zone, so an amount of zero
					// creates none.
					for( int j = 0; j < amount; j++ )
					{
						GameObject entityGO = StandardInstantiate( troopSpriteGO, _troopSprites( laneID ) );
						entityGO.GetComponent<TroopSprite>().SetType( type, 3, homeAffinity );

						// Position the new TroopSprite
						Vector3 localPosition = new Vector3( 0, _jitter( 0, 20 ), 0 );
						Zone zone = _zones[laneID][zoneID];
						entityGO.GetComponent<TroopSprite>().zoneGO = zone.gameObject;
						// _slotTroop takes the position by ref and may change it, so the position
						// is assigned only after this call.
						_slotTroop( entityGO.GetComponent<TroopSprite>(), ref localPosition );
						entityGO.transform.localPosition = localPosition;
					}
				}
			}
		}
	}


	/// <summary>
	/// Runs before a saved game is restored. It replaces whatever Awake built, leaving every list
	/// empty.
	/// </summary>
	public void Reset()
	{
		this.isReady = false;

		// Instantiate our Dictionaries and Lists since the Awake method will come before our Reset method in the Script Execution Order
		// so the Awake instantiations will be overwritten after the game is loaded
		tubeSeals = new Dictionary<Team, List<GameObject>>();
		tubeSeals[Team.Human] = new List<GameObject>();
		tubeSeals[Team.Enemy] = new List<GameObject>();

		_validTargets = new Dictionary<LaneID, List<TroopSprite>>();
		_validTargets[LaneID.Hallway] = new List<TroopSprite>();
		_validTargets[LaneID.Tube] = new List<TroopSprite>();
		_casualties = new List<TroopSprite>();
	}


	public void SaveState( ES2Writer writer )
	{
		// Stores the opposite of the speed state, which RestoreState toggles back.
		writer.Write( !BattleMgr.speedStateEnabled, "speedState" );
		List<TroopSprite> troops = _ownedTroops.FindAll( t => t != null );
		writer.Write( troops.ConvertAll( t => t.card.cardName ), "battlefield.troopCards" );
		writer.Write( troops.ConvertAll( t => new[] { (int)t.team, (int)t.laneID, (int)t.zoneID, t.attackPoints, t.healthPoints } ), "battlefield.troops" );
	}


	public void RestoreState( ES2Reader reader )
	{
		// Restore the speed state
		bool speedState = reader.Read<bool>( "speedState" );
		// The saved value is applied first and then toggled, so the saved flag sets the state that
		// ToggleSpeed works from.
		BattleMgr.speedStateEnabled = speedState;
		BattleMgr.ToggleSpeed();

		// The troops come back on their zones, with the attack and health they had left
		List<string> cardNames = reader.Read<List<string>>( "battlefield.troopCards" );
		List<int[]> troops = reader.Read<List<int[]>>( "battlefield.troops" );
		for( int i = 0; i < troops.Count; i++ )
		{
			int[] t = troops[i];
			TroopSprite troopSprite = StandardInstantiate( troopSpriteGO, _troopSprites( (LaneID)t[1] ) ).GetComponent<TroopSprite>();
			troopSprite.zoneGO = _zones[(LaneID)t[1]][(ZoneID)t[2]].gameObject;
			_ownedTroops.Add( troopSprite );
			Vector3 localPosition = Vector3.zero;
			_slotTroop( troopSprite, ref localPosition );
			troopSprite.transform.localPosition = localPosition;
			troopSprite.Deploy( CsvMgr.S.cardLookup[cardNames[i]], (Team)t[0], (LaneID)t[1], (ZoneID)t[2] );
			troopSprite.attackPoints = t[3];
			troopSprite.healthPoints = t[4];
			troopSprite.UpdateLabel();
		}
		_recount();
	}
	#endregion


	#region Data Capture
	/// <summary>
	/// Per lane and team: the push cards standing there (pushers), the zones they push (their
	/// attack added up) and the rearmost standing troop, the one the push moves up.
	/// </summary>
	void UpdatePushStats( ref Dictionary<LaneID, Dictionary<Team, int>> pushCounts, ref Dictionary<LaneID, Dictionary<Team, List<TroopSprite>>> pushers, ref Dictionary<LaneID, Dictionary<Team, TroopSprite>> rearPushers )
	{
		pushCounts = new Dictionary<LaneID, Dictionary<Team, int>>();
		pushers = new Dictionary<LaneID, Dictionary<Team, List<TroopSprite>>>();
		rearPushers = new Dictionary<LaneID, Dictionary<Team, TroopSprite>>();
		foreach( LaneID laneID in _zones.Keys )
		{
			pushCounts[laneID] = new Dictionary<Team, int>();
			pushers[laneID] = new Dictionary<Team, List<TroopSprite>>();
			rearPushers[laneID] = new Dictionary<Team, TroopSprite>();
			foreach( Team team in new[] { Team.Human, Team.Enemy } )
			{
				pushers[laneID][team] = _ownedTroops.FindAll( t => t.laneID == laneID && t.team == team && t.card.role == CardRole.PUSH_MOVE );
				pushCounts[laneID][team] = pushers[laneID][team].Sum( t => t.attackPoints );
				rearPushers[laneID][team] = _ownedTroops.Where( t => t.laneID == laneID && t.team == team && t.healthPoints > 0 ).OrderBy( t => team == Team.Human ? (int)t.zoneID : -(int)t.zoneID ).FirstOrDefault();
			}
		}
	}
	#endregion
	
		
	#region Tube Control
	/// <summary>
	/// Only the Tube can be sealed. Asking to seal the Hallway returns without any effect.
	/// </summary>
	public void SealLane( LaneID laneID, Team affectedTeam )
	{
		switch( laneID )
		{
			case LaneID.Hallway:
				return;
				
			case LaneID.Tube:
				Debug.Log( affectedTeam + " - Seal Tube!" );
				
				Zone zone = _zones[LaneID.Tube][ZoneID.Zero];
				Zone.DeactivateFX( zone );
		
				// Create and show a seal over the tube entrace
				GameObject tubeSealGO = StandardInstantiate( tubeSealPrefab, _zonesContainerGO.scrollablesGO );
				float resizedPositionY = -460 + ( (826 / 2 ) * ( 2 / 3f ) );
				tubeSealGO.transform.localPosition = new Vector3( 0, resizedPositionY, -0.3f );
				tubeSealGO.transform.localRotation = Quaternion.Euler( 0, 0, 180 );
	
				Debug.Log( "BEFORE: " + string.Join( ", ", tubeSeals[affectedTeam].Select( v => v.name ).ToArray() ) );
				// Each seal is recorded under the team it affects, not the team that placed it.
				tubeSeals[affectedTeam].Add( tubeSealGO );
				Debug.Log( "AFTER: " + string.Join( ", ", tubeSeals[affectedTeam].Select( v => v.name ).ToArray() ) );
		
				// The fuse is blown and the tube buttons are disabled, so the sealed lane cannot
				// be used again from the status panel.
				BattleMgr.BlowFuseCircuit();
				_systemStatusGO.BroadcastMessage( "DisableAllTubeButtons" );
		
				// Hide our troop sprite
				zone.troopSpriteGO.SetActive( false );
		
				// Hide the entire trapped troublemaker turret
				GameObject turretGO = GameObject.Find( "esg_enemy_turret" );
				turretGO.FindChild( "pnl_esg_enemy_turret" ).SetActive( false );
				turretGO.FindChild( "Emitter" ).SetActive( false );

				// Analytics (uninitialized analytics tracker issue was causing this to crash)
				try
				{
					P31RestKit.Analytics.CharacterMetric.CharacterEliminatedCharacterMetric( zone.homeAffinity.ToString(), zone.troopSpriteGO.GetComponent<TroopSprite>().type.ToString(), laneID, zone.troopSpriteGO.GetComponent<TroopSprite>().identificationNumber, "none", "trap", laneID, "tax audit trap circuit" );
				}
				catch {}
				break;
		}
	}
	#endregion
	
	
	#region Debugging
	public void DebugZoneOccupants()
	{
			for( int i = 0; i < (int)LaneID.Length; i++ )
			{
					LaneID laneID = (LaneID)i;
					for( int j = 0; j < (int)ZoneID.Length; j++ )
					{
							ZoneID zoneID = (ZoneID)j;
							// This logs how many troop types each zone holds, not how many troops.
							HashSet<Troop.Type> types = _entityZone.GetTypesWith( laneID, zoneID );
							Debug.Log( "DEBUGGING: " + laneID + ", " + zoneID + " - TroopSprite Count: " + types.Count );
					}
			}
	}
	#endregion
	
	
	public void EndCombatContinueTapped()
	{
		// Targeted zones are cleared before the advance starts, so none of the old markers remain
		// during the move.
		BattleMgr.ClearTargetedZones();
		StartCoroutine( _advance() );
	}


	#region Field
	Field _entityZone
	{
		get { return _field; }
	}


	/// <summary>
	/// Counts the troops of each type standing in a zone.
	/// </summary>
	Dictionary<Troop.Type, int> GetFieldValuesIn( LaneID laneID, ZoneID zoneID )
	{
		Dictionary<Troop.Type, int> values = new Dictionary<Troop.Type, int>();
		foreach( TroopSprite troop in _ownedTroops )
		{
			if( troop == null || troop.laneID != laneID || troop.zoneID != zoneID ) continue;
			values[troop.type] = ( values.ContainsKey( troop.type ) ? values[troop.type] : 0 ) + 1;
		}
		return values;
	}


	GameObject _makeZone( LaneID laneID, ZoneID zoneID, GameObject prefab, GameObject parentGO )
	{
		GameObject zoneGO = StandardInstantiate( prefab, parentGO );
		zoneGO.name = laneID + " Zone " + zoneID;
		Zone zone = zoneGO.GetComponent<Zone>();
		zone.laneID = laneID;
		zone.zoneID = zoneID;
		zone.homeAffinity = TroopSprite.GetOppositeAffinityFor( zoneID ) == Team.Human ? Team.Enemy : Team.Human;
		return zoneGO;
	}


	/// <summary>
	/// Hallway zones are laid out from the player's end upwards, 120 units apart.
	/// </summary>
	void _updateHallwayZoneOrderFor( LaneID laneID, ZoneID zoneID )
	{
		_zones[laneID][zoneID].transform.localPosition = new Vector3( -200, -300 + 120 * (int)zoneID, 0 );
	}


	/// <summary>
	/// Places the tube's troop marker at the tube entrance once the zone is laid out.
	/// </summary>
	System.Collections.IEnumerator _moveToTubeEntrance( Zone zone, TroopSprite troopSprite )
	{
		yield return null;
		if( zone.troopSpriteGO != null )
			zone.troopSpriteGO.transform.localPosition = new Vector3( 0, 271, 0 );
	}


	GameObject StandardInstantiate( GameObject prefab, GameObject parentGO )
	{
		GameObject go = Instantiate( prefab ) as GameObject;
		go.transform.parent = parentGO.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}


	GameObject _troopSprites( LaneID laneID )
	{
		return troopBucketGO;
	}


	float _jitter( float min, float max )
	{
		return UnityEngine.Random.Range( min, max );
	}


	/// <summary>
	/// Moves a troop to its zone's place, beside the troops already standing there.
	/// </summary>
	void _slotTroop( TroopSprite troopSprite, ref Vector3 localPosition )
	{
		int alreadyThere = _ownedTroops.Count( t => t != null && t != troopSprite && t.zoneGO == troopSprite.zoneGO );
		localPosition = troopSprite.zoneGO.transform.localPosition + new Vector3( 30 * alreadyThere, localPosition.y, -1 );
	}
	#endregion


	#region Deployment
	/// <summary>
	/// Tells the listeners the card was used, then puts the card's troop on the field at the near
	/// end of the lane for the team whose turn it is; a tactic card goes to Tactics instead.
	/// </summary>
	public void DeployTroop( Card card, LaneID laneID )
	{
		Team team = BattleMgr.S.turnMgr.currentTeam;
		_cardThatWasUsed = card;
		// The enemy pays its cards from its meta points, not from the calculator.
		if( team == Team.Human && CardSuccessfullyUsedEvent != null ) CardSuccessfullyUsedEvent( card );
		if( card.role == CardRole.TACTIC )
		{
			BattleMgr.S.tactics.Play( card, laneID, team );
			return;
		}
		ZoneID zoneID = laneID == LaneID.Tube || team == Team.Human ? ZoneID.Zero : ZoneID.Five;
		GameObject entityGO = StandardInstantiate( troopSpriteGO, _troopSprites( laneID ) );
		TroopSprite troopSprite = entityGO.GetComponent<TroopSprite>();
		troopSprite.zoneGO = _zones[laneID][zoneID].gameObject;
		_ownedTroops.Add( troopSprite );
		Vector3 localPosition = Vector3.zero;
		_slotTroop( troopSprite, ref localPosition );
		entityGO.transform.localPosition = localPosition;
		troopSprite.Deploy( card, team, laneID, zoneID );
		_field.SetAll( GetFieldValuesIn( laneID, zoneID ), laneID, zoneID );
	}


	/// <summary>
	/// The card deployed since the last turn start, if any; asking clears it.
	/// </summary>
	bool takeCardThatWasUsed( out Card card )
	{
		card = _cardThatWasUsed;
		_cardThatWasUsed = null;
		return card != null;
	}


	void processCard( Card card )
	{
		LogMgr.S.Debugg( "Battlefield - processCard: " + card.cardName );
	}
	#endregion


	#region Turn phases
	/// <summary>
	/// The current team's troops move one zone on, lane by lane.
	/// </summary>
	System.Collections.IEnumerator _advance()
	{
		Team team = BattleMgr.S.turnMgr.currentTeam;
		foreach( LaneID laneID in _zones.Keys )
		{
			foreach( TroopSprite troop in _ownedTroops.FindAll( t => t.team == team && t.laneID == laneID && t.healthPoints > 0 ) ) _move( troop, 1 );
			yield return new WaitForSeconds( 0.5f );
		}
		_recount();
		if( AdvancementPhaseFinishedEvent != null ) AdvancementPhaseFinishedEvent();
	}


	/// <summary>
	/// Each push card moves its team's rearmost troop in its lane on by its attack in zones, then
	/// leaves the field.
	/// </summary>
	public System.Collections.IEnumerator Push()
	{
		Dictionary<LaneID, Dictionary<Team, int>> pushCounts = null;
		Dictionary<LaneID, Dictionary<Team, List<TroopSprite>>> pushers = null;
		Dictionary<LaneID, Dictionary<Team, TroopSprite>> rearPushers = null;
		UpdatePushStats( ref pushCounts, ref pushers, ref rearPushers );
		foreach( LaneID laneID in pushers.Keys )
		{
			foreach( Team team in pushers[laneID].Keys )
			{
				if( rearPushers[laneID][team] != null ) _move( rearPushers[laneID][team], pushCounts[laneID][team] );
				foreach( TroopSprite pusher in pushers[laneID][team] )
				{
					_ownedTroops.Remove( pusher );
					Destroy( pusher.gameObject );
				}
			}
		}
		_recount();
		yield return new WaitForSeconds( 0.5f );
	}


	/// <summary>
	/// Troops of both teams in one zone fight: each strikes the first enemy troop deployed into its
	/// zone for its attack, all at once; the troops left without health are the casualties.
	/// </summary>
	public System.Collections.IEnumerator Fight()
	{
		_casualties.Clear();
		Dictionary<TroopSprite, int> damage = new Dictionary<TroopSprite, int>();
		foreach( LaneID laneID in _zones.Keys )
		{
			_validTargets[laneID] = _ownedTroops.FindAll( t => t.laneID == laneID && _engaged( t ) );
			foreach( TroopSprite troop in _validTargets[laneID] )
			{
				TroopSprite target = _validTargets[laneID].Find( t => t.team != troop.team && t.zoneID == troop.zoneID );
				damage[target] = ( damage.ContainsKey( target ) ? damage[target] : 0 ) + troop.attackPoints;
			}
		}
		foreach( KeyValuePair<TroopSprite, int> hit in damage )
		{
			LogMgr.S.Debugg( "Battlefield - Fight: " + hit.Key.name + " takes " + hit.Value );
			if( hit.Key.TakeDamage( hit.Value ) == false ) continue;
			_casualties.Add( hit.Key );
			_ownedTroops.Remove( hit.Key );
			BattleMgr.S.turnMgr.DamageDialog( hit.Key.team );
		}
		_recount();
		yield return new WaitForSeconds( 0.5f );
	}


	/// <summary>
	/// A standing troop sharing its zone with a standing enemy troop.
	/// </summary>
	bool _engaged( TroopSprite troop )
	{
		return troop.healthPoints > 0 && _ownedTroops.Exists( t => t.team != troop.team && t.laneID == troop.laneID && t.zoneID == troop.zoneID && t.healthPoints > 0 );
	}


	/// <summary>
	/// Moves a troop up to that many zones towards the other end of its lane (the player's from
	/// Zero up, the enemy's from Five down); an engaged troop stays. Past the end, and from the
	/// single tube zone, it hits the other commander for its attack and leaves the field, unless
	/// the tube is sealed for its team.
	/// </summary>
	void _move( TroopSprite troop, int zones )
	{
		for( int i = 0; i < zones && _engaged( troop ) == false; i++ )
		{
			int next = (int)troop.zoneID + ( troop.team == Team.Human ? 1 : -1 );
			if( troop.laneID == LaneID.Tube || next < 0 || next > (int)ZoneID.Five )
			{
				if( troop.laneID == LaneID.Tube && tubeSeals[troop.team].Count > 0 ) return;
				LogMgr.S.Debugg( "Battlefield - _move: " + troop.name + " hits the commander for " + troop.attackPoints );
				_ownedTroops.Remove( troop );
				( troop.team == Team.Human ? BattleMgr.S.CommanderYellow : BattleMgr.S.CommanderBlue ).TakeDamage( troop.attackPoints );
				Destroy( troop.gameObject );
				return;
			}
			troop.zoneID = (ZoneID)next;
			troop.zoneGO = _zones[troop.laneID][troop.zoneID].gameObject;
			Vector3 localPosition = Vector3.zero;
			_slotTroop( troop, ref localPosition );
			troop.transform.localPosition = localPosition;
			troop.UpdateLabel();
		}
	}


	/// <summary>
	/// Brings our copy of the field up to the troops standing now.
	/// </summary>
	void _recount()
	{
		foreach( Dictionary<ZoneID, Zone> lane in _zones.Values )
			foreach( Zone zone in lane.Values ) _field.SetAll( GetFieldValuesIn( zone.laneID, zone.zoneID ), zone.laneID, zone.zoneID );
	}
	#endregion
}
