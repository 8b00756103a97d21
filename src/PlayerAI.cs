using UnityEngine;

public class PlayerAI : MonoBehaviour
{
	public GameObject cardHandGO;
	// store the amount of meta points we are supposed to have for this turn
	private int _metaPointsThisTurn;
	private CommanderInfo _commanderInfo;

	string _nextCard;
	LaneID _nextLaneID;

	/// <summary>
	/// Set when a saved state is restored partway through deployment.
	/// </summary>
	bool _restoreMidDeployment;

	public void OnDisable()
	{
		
	}
	public void OnEnable()
	{
		
	}
	public void Reset() 
	{
		
	}
	
	public void SaveState(ES2Writer writer)
	{
		
	}
	
	public void RestoreState(ES2Reader reader)
	{
		
	}

	public void StartCombat()
	{
		
	}

	/// <summary>
	/// Hooked up in OnEnable and dropped in OnDisable.
	/// </summary>
	public void TurnStartedEventHandler()
	{
		
	}

	public void TapToContinue()
	{
		
	}
}
