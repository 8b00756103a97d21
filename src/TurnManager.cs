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
	}

	/// <summary>
	/// Restores the state of the turn manager.
	/// </summary>
	/// <param name="reader">ES2 reader.</param>
	public void RestoreState(ES2Reader reader) {
	}

	/// <summary>
	/// Kicks off the Advancement->Pushing phases.
	/// </summary>
	public void BeginPushingPhase() {
	}

	/// <summary>
	/// Ends the combat phase
	/// </summary>
	public void EndCombatPhase() {
	}
}
