using UnityEngine;
using System.Collections;
using System.Linq;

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
		TurnManager.TurnStartedEvent -= TurnStartedEventHandler;
	}
	public void OnEnable()
	{
		TurnManager.TurnStartedEvent += TurnStartedEventHandler;
	}
	public void Reset() 
	{
		_metaPointsThisTurn = 0;
		_nextCard = null;
		_restoreMidDeployment = false;
	}
	
	public void SaveState(ES2Writer writer)
	{
		writer.Write(_metaPointsThisTurn, "playerAI._metaPointsThisTurn");
		writer.Write(BattleMgr.S.turnMgr.currentTeam == Team.Enemy && BattleMgr.S.turnMgr.phase == TurnManager.Phase.Deployment, "playerAI.midDeployment");
	}
	
	public void RestoreState(ES2Reader reader)
	{
		_metaPointsThisTurn = reader.Read<int>("playerAI._metaPointsThisTurn");
		_restoreMidDeployment = reader.Read<bool>("playerAI.midDeployment");
	}

	/// <summary>
	/// The enemy commander greets the battle; restored partway through its deployment, it waits for
	/// the player's tap to carry on.
	/// </summary>
	public void StartCombat()
	{
		_commanderInfo = CsvMgr.S.commanderDict[GameMgr.S.opposingCommander];
		if(_restoreMidDeployment) FindObjectOfType<global::TapToContinue>().Show(this, "TapToContinue");
		else The.S.speechMgr.Speak("battle_start", false);
	}

	/// <summary>
	/// Hooked up in OnEnable and dropped in OnDisable.
	/// The enemy's turn: its meta points for the turn (the last turn's amount past the table), then
	/// its deployment.
	/// </summary>
	public void TurnStartedEventHandler()
	{
		TurnManager turnMgr = BattleMgr.S.turnMgr;
		if(turnMgr.currentTeam != Team.Enemy) return;
		_metaPointsThisTurn = _commanderInfo.meta[Mathf.Min(turnMgr.currentTurnCounts[(int)Team.Enemy], _commanderInfo.meta.Length - 1)];
		The.S.speechMgr.Speak("turn_start");
		StartCoroutine(_deploy());
	}

	public void TapToContinue()
	{
		FindObjectOfType<global::TapToContinue>().Hide();
		_restoreMidDeployment = false;
		StartCoroutine(_deploy());
	}

	/// <summary>
	/// Plays the hand bucket by bucket in the playbook's order (GameMgr.enemyCommands), each card
	/// the meta points left can pay for, into its highest-priority lane that is open to it (a tactic
	/// with no lane priorities into the hallway; Battlefield hands tactics to Tactics); then its
	/// troops advance.
	/// </summary>
	IEnumerator _deploy()
	{
		CardHandYellow hand = BattleMgr.S.cardHandYellow;
		foreach(AI.HandPriority priority in GameMgr.S.enemyCommands)
		{
			foreach(CombatCardYellow yellowCard in hand.GetComponentsInChildren<CombatCardYellow>())
			{
				Card card = yellowCard.card;
				if(card == null || card.handPriority != priority || card.metaCost > _metaPointsThisTurn) continue;
				_nextLaneID = card.lanePriorities
					.Where(lane => lane[AI.LanePriority.LANE] != "Tube" || Battlefield.S.tubeSeals[Team.Enemy].Count == 0)
					.OrderBy(lane => (AI.HandPriority)System.Enum.Parse(typeof(AI.HandPriority), lane[AI.LanePriority.PRIORITY]))
					.Select(lane => (LaneID)System.Enum.Parse(typeof(LaneID), lane[AI.LanePriority.LANE])).DefaultIfEmpty(card.role == CardRole.TACTIC && card.lanePriorities.Count == 0 ? LaneID.Hallway : LaneID.None).First();
				if(_nextLaneID == LaneID.None) continue;
				_nextCard = card.cardName;
				yield return new WaitForSeconds(0.5f);
				LogMgr.S.Debugg("PlayerAI - _deploy: " + _nextCard + " " + _nextLaneID);
				_metaPointsThisTurn -= card.metaCost;
				Battlefield.S.DeployTroop(card, _nextLaneID);
				hand.Discard(yellowCard.gameObject);
			}
		}
		BattleMgr.S.turnMgr.BeginPushingPhase();
	}
}
