using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The global script to handle the turn progression during a combat instance.
/// </summary>
public class TurnManager : MonoBehaviour {

	/// <summary>
	/// The gamephase of the Combat scene
	/// </summary>
	public enum Phase {
		/// <summary>
		/// None is the state before any phase has begun.
		/// </summary>
		None,
		Deployment,
		Advancement,
		Pushing,
		Combat,
		/// <summary>
		/// Length is not a real phase. It stays last so that its value is the count of the phases
		/// above it.
		/// </summary>
		Length
	}

	/// <summary>
	/// The current phase of the combat instance
	/// </summary>
	private Phase _phase;

	/// <summary>
	/// The current team, either yellow or blue
	/// </summary>
	private Team _currentTeam;

	/// <summary>
	/// A dictionary to hold a count of the number of times each turn has occurred.
	/// </summary>
	public Dictionary<int, int> currentTurnCounts;

	/// <summary>
	/// A static event, so handlers stay registered across instances and must unsubscribe
	/// themselves.
	/// </summary>
	public static event System.Action TurnStartedEvent;

	/// <summary>
	/// Kept apart for each team, so one team's damage dialog does not hold back the other's in the
	/// same turn.
	/// </summary>
	private bool _yellowDamageDialogThisTurn;
	private bool _blueDamageDialogThisTurn;

	/// <summary>
	/// The turn start tactics for each team
	/// </summary>
	private Dictionary<Team, List<string>> _turnStartTactics;

	public void Awake() {
	}

	public void OnEnable() {
		Dashboard.FightButtonTappedEvent += BeginPushingPhase;
		Battlefield.AdvancementPhaseFinishedEvent += AdvancementPhaseFinishedEventHandler;
	}

	public void OnDisable() {
		Dashboard.FightButtonTappedEvent -= BeginPushingPhase;
		Battlefield.AdvancementPhaseFinishedEvent -= AdvancementPhaseFinishedEventHandler;
	}

	/// <summary>
	/// Reset this instance.
	/// The first turn: the player deploys, no turn counted yet.
	/// </summary>
	public void Reset() {
		_phase = Phase.Deployment;
		_currentTeam = Team.Human;
		currentTurnCounts = new Dictionary<int, int> { { (int)Team.Human, 0 }, { (int)Team.Enemy, 0 } };
		_yellowDamageDialogThisTurn = false;
		_blueDamageDialogThisTurn = false;
		_turnStartTactics = new Dictionary<Team, List<string>> { { Team.Human, new List<string>() }, { Team.Enemy, new List<string>() } };
	}

	/// <summary>
	/// Sets the yellowDamageDialogThisTurn variable
	/// </summary>
	public bool yellowDamageDialogThisTurn {
		set {
			_yellowDamageDialogThisTurn = value;
		}
	}

	/// <summary>
	/// Sets the blueDamageDialogThisTurn variable
	/// </summary>
	public bool blueDamageDialogThisTurn {
		set {
			_blueDamageDialogThisTurn = value;
		}
	}

	/// <summary>
	/// Sets the turn start tactics
	/// </summary>
	public Dictionary<Team, List<string>> turnStartTactics {
		set {
			_turnStartTactics = value;
		}
	}

	/// <summary>
	/// Sets the current turn
	/// </summary>
	public Team currentTeam {
		get {
			return _currentTeam;
		}
		set {
			_currentTeam = value;
		}
	}

	/// <summary>
	/// Sets the phase of the global script
	/// </summary>
	public Phase phase {
		get { return _phase; }
		set { 
			_phase = value;
		}
	}

	/// <summary>
	/// Save the state of the turn manager.
	/// </summary>
	/// <param name="writer">ES2 writer.</param>
	public void SaveState(ES2Writer writer) {
		writer.Write(_phase, "turnMgr._phase");
		writer.Write(_currentTeam, "turnMgr._currentTeam");
		writer.Write(currentTurnCounts, "turnMgr.currentTurnCounts");
	}

	/// <summary>
	/// Restores the state of the turn manager.
	/// </summary>
	/// <param name="reader">ES2 reader.</param>
	public void RestoreState(ES2Reader reader) {
		_phase = reader.Read<Phase>("turnMgr._phase");
		_currentTeam = reader.Read<Team>("turnMgr._currentTeam");
		currentTurnCounts = reader.Read<Dictionary<int, int>>("turnMgr.currentTurnCounts");
	}

	/// <summary>
	/// Kicks off the Advancement->Pushing phases.
	/// </summary>
	public void BeginPushingPhase() {
		LogMgr.S.Debugg("TurnManager - BeginPushingPhase: " + _currentTeam);
		_phase = Phase.Advancement;
		BattleMgr.S.battlefield.EndCombatContinueTapped();
	}

	/// <summary>
	/// Pushing, then combat, then the other team's turn; a battle whose commander has fallen hands
	/// no turn on.
	/// </summary>
	public void AdvancementPhaseFinishedEventHandler() {
		StartCoroutine(_pushAndFight());
	}

	System.Collections.IEnumerator _pushAndFight() {
		_phase = Phase.Pushing;
		yield return StartCoroutine(BattleMgr.S.battlefield.Push());
		_phase = Phase.Combat;
		yield return StartCoroutine(BattleMgr.S.battlefield.Fight());
		if(BattleMgr.S.CommanderBlue.currentHp > 0 && BattleMgr.S.CommanderYellow.currentHp > 0) EndCombatPhase();
	}

	/// <summary>
	/// The enemy commander speaks once a turn for each team that takes damage (a troop killed or
	/// its commander hit): "damage_taken" for its own team, "damage_dealt" for the player's.
	/// </summary>
	public void DamageDialog(Team team) {
		if(team == Team.Enemy ? _yellowDamageDialogThisTurn : _blueDamageDialogThisTurn) return;
		if(team == Team.Enemy) _yellowDamageDialogThisTurn = true; else _blueDamageDialogThisTurn = true;
		The.S.speechMgr.Speak(team == Team.Enemy ? "damage_taken" : "damage_dealt");
	}

	/// <summary>
	/// Ends the combat phase
	/// Counts the turn and hands the next one to the other team; the player's turn starts with both
	/// hands dealt again and the dashboard usable.
	/// </summary>
	public void EndCombatPhase() {
		currentTurnCounts[(int)_currentTeam]++;
		_currentTeam = _currentTeam == Team.Human ? Team.Enemy : Team.Human;
		_phase = Phase.Deployment;
		_yellowDamageDialogThisTurn = false;
		_blueDamageDialogThisTurn = false;
		LogMgr.S.Debugg("TurnManager - EndCombatPhase: " + _currentTeam + " turn " + (currentTurnCounts[(int)_currentTeam] + 1));
		if(_currentTeam == Team.Human) {
			BattleMgr.S.cardHand.Reset();
			BattleMgr.S.cardPileMgr.FinishLoadingYellowDeck();
			BattleMgr.S.dashboard.Reset();
		}
		if(TurnStartedEvent != null) TurnStartedEvent();
		PersistenceMgr.S.SaveGameInProgress();
	}
}
