/*
 * Holds one card's data, which is filled in through its setters, and works out from it which lanes
 * the card may go to and whether there is more than one. Lane priorities are a list of
 * dictionaries whose LANE entry names a LaneID member; laneIDs parses those entries in list order,
 * and multiMode counts them. Abilities live in a name-to-value dictionary: AddAbility overwrites a
 * value, StackAbility adds to it and RemoveAbility drops it. All three ability methods need
 * abilityValues to be set first.
 */
using UnityEngine;
using System.Collections.Generic;

public class Card {

	/// <summary>
	/// How many lanes a card may go to: one (None) or several (Duplex).
	/// </summary>
	public enum MultiMode { None, Duplex }

	private string _code;
	private string _cardName;
	private string _cardDisplayName;
	private string _tacticTextSmall;
	private string _tacticTextBig;
	private int _cost;
	private int _metaCost;
	private int _attackPoints;
	private int _healthPoints;
	private int _maxHealthPoints;
	private CardRole _role;
	private Troop.Type _troopType;
	private int _troopSize;
	private CardRarity _rarity;
	private string _owner;
	private AI.HandPriority _handPriority;
	/// <summary>
	/// One dictionary per lane entry. laneIDs reads only its LANE key, which must hold the exact
	/// name of a LaneID member or Enum.Parse throws.
	/// </summary>
	private List<Dictionary<AI.LanePriority, string>> _lanePriorities;
	private TacticTargetType _tacticTargetType;
	/// <summary>
	/// Maps ability name to value. It is null until assigned, and the ability methods below use it
	/// directly, so it must be set before any of them is called.
	/// </summary>
	private Dictionary<string, int> _abilityValues;

	public string code {
		get { return this._code; }
		set { this._code = value; }
	}

	public string cardName {
		get { return this._cardName; }
		set { this._cardName = value; }
	}

	public string cardDisplayName {
		get { return this._cardDisplayName; }
		set { this._cardDisplayName = value; }
	}
	
	public string tacticTextSmall {
		get { return this._tacticTextSmall; }
		set { this._tacticTextSmall = value; }
	}
	
	public string tacticTextBig {
		get { return this._tacticTextBig; }
		set { this._tacticTextBig = value; }
	}
	
	public int cost {
		get { return this._cost; }
		set { this._cost = value; }
	}
	
	public int metaCost {
		get { return this._metaCost; }
		set { this._metaCost = value; }
	}
	
	public int attackPoints {
		get { return this._attackPoints; }
		set { this._attackPoints = value; }
	}
	
	public int healthPoints {
		get { return this._healthPoints; }
		set { this._healthPoints = value; }
	}
	
	public int maxHealthPoints {
		get { return this._maxHealthPoints; }
		set { this._maxHealthPoints = value; }
	}
	
	public CardRole role {
		get { return this._role; }
		set { this._role = value; }
	}
	
	public Troop.Type troopType {
		get { return this._troopType; }
		set { this._troopType = value; }
	}
	
	public int troopSize {
		get { return this._troopSize; }
		set { this._troopSize = value; }
	}
	
	public CardRarity rarity {
		get { return this._rarity; }
		set { this._rarity = value; }
	}
	
	public string owner {
		get { return this._owner; }
		set { this._owner = value; }
	}
	
	public AI.HandPriority handPriority {
		get { return this._handPriority; }
		set { this._handPriority = value; }
	}
	
	public List<Dictionary<AI.LanePriority, string>> lanePriorities {
		get { return this._lanePriorities; }
		set { this._lanePriorities = value; }
	}
	
	public TacticTargetType tacticTargetType {
		get { return this._tacticTargetType; }
		set { this._tacticTargetType = value; }
	}
	
	public Dictionary<string, int> abilityValues {
		get { return this._abilityValues; }
		set { this._abilityValues = value; }
	}

	/// <summary>
	/// The lanes named in the card's lane priorities.
	/// </summary>
	public List<LaneID> laneIDs {
		get {
			List<LaneID> lanes = new List<LaneID>();
			// Builds a new list on every read, one entry per priority in list order, so duplicates
			// are kept: two entries for the same lane give two items.
			foreach (Dictionary<AI.LanePriority, string> lanePriority in this._lanePriorities) {
				lanes.Add((LaneID)System.Enum.Parse(typeof(LaneID), lanePriority[AI.LanePriority.LANE]));
			}
			return lanes;
		}
	}

	public MultiMode multiMode {
		// Counts entries rather than distinct lanes, so one lane listed twice also reads as
		// Duplex; zero or one entry gives None.
		get { return this.laneIDs.Count > 1 ? MultiMode.Duplex : MultiMode.None; }
	}

	/// <summary>
	/// -1 is the value for an ability without a number. An existing entry is overwritten: Shield 2
	/// followed by AddAbility("Shield", 3) leaves 3.
	/// </summary>
	public void AddAbility(string abilityName, int abilityValue = -1) {

		if (this._abilityValues.ContainsKey(abilityName)) {

			this._abilityValues[abilityName] = abilityValue;
		}
		else {

			this._abilityValues.Add(abilityName, abilityValue);
		}
	}

	/// <summary>
	/// Adds to an existing value instead of replacing it: Shield 2 followed by
	/// StackAbility("Shield", 3) leaves 5. A missing ability starts at the given value.
	/// </summary>
	public void StackAbility(string abilityName, int abilityValue) {

		if (this._abilityValues.ContainsKey(abilityName)) {
			
			this._abilityValues[abilityName] += abilityValue;
		}
		else {
			
			this._abilityValues.Add(abilityName, abilityValue);
		}
	}

	public void RemoveAbility(string abilityName) {

		// Dictionary.Remove changes nothing and returns false when the name is absent.
		this._abilityValues.Remove(abilityName);
	}
}
