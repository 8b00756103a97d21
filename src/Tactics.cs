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

	private static Action<Card> _cardSuccessfullyUsedEvent;
	public static event Action<Card> CardSuccessfullyUsedEvent { add { _cardSuccessfullyUsedEvent += value; } remove { _cardSuccessfullyUsedEvent -= value; } }

	private GameObject _battleTimeGO = null;	
	private GameObject _ctrlGO = null;
	private GameObject _gnydoGO = null;
	private GameObject _uberGO = null;
	
	private static Dictionary<string,int> _currentAutoSays;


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
			_ctrlGO = value;
		}
	}


	public GameObject unstable2GO
	{
		set
		{
			_gnydoGO = value;
		}
	}


	public GameObject unstable3GO
	{
		set
		{
			_uberGO = value;
		}
	}
	
	
	public GameObject quantumGO
	{
		set
		{
			_battleTimeGO = value;
		}
	}
	#endregion


	public void Awake()
	{
		orbitalPhaserPrefab.SetActive( false );
	}


	public void Reset()
	{
		_currentAutoSays = new Dictionary<string, int>();
	}


	IEnumerator unstablePhaserCoroutine( Dictionary<LaneID, Dictionary<Team, Vector2>> positions )
	{
		yield return null;
	}


	IEnumerator guerrillaStrikeCoroutine( Dictionary<LaneID, Dictionary<Team, Vector2>> positions )
	{
		yield return null;
	}


	IEnumerator strafingRunCoroutine( Dictionary<LaneID, Dictionary<Team, Vector2>> positions )
	{
		yield return null;
	}


	IEnumerator tubeSealCoroutine( Dictionary<LaneID, Dictionary<Team, Vector2>> positions )
	{
		yield return null;
	}


	IEnumerator medicDispatchCoroutine( Dictionary<LaneID, Dictionary<Team, Vector2>> positions )
	{
		yield return null;
	}
}
