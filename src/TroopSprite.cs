using UnityEngine;
using System;

/// <summary>
/// A troop on the battlefield: the card it came from, its team, lane and zone, and what is left of
/// its attack and health. Its label shows the card's name and its attack/health.
/// </summary>
public class TroopSprite : MonoBehaviour {
	public static event Action<TroopSprite> FinishedDeployingTroopSpriteEvent;
	public static event Action<TroopSprite> TroopKilledEvent;

	public PackedSprite sprite;
	public SpriteText label;
	public GameObject zoneGO;
	public bool tapEnabled = true;

	public Card card;
	public Team team;
	public Troop.Type type;
	public int size;
	public int attackPoints;
	public int healthPoints;
	public LaneID laneID;
	public ZoneID zoneID;
	public int identificationNumber;

	private static int _lastIdentificationNumber;

	/// <summary>
	/// Troops in the player's half of the field face the enemy, and the other way round.
	/// </summary>
	public static Team GetOppositeAffinityFor(ZoneID zoneID) {
		return (int)zoneID < (int)ZoneID.Length / 2 ? Team.Enemy : Team.Human;
	}

	public void SetType(Troop.Type troopType, int troopSize, Team homeAffinity) {
		type = troopType;
		size = troopSize;
		team = homeAffinity;
		identificationNumber = ++_lastIdentificationNumber;
		if(sprite != null) sprite.SetSprite(team + "_" + type);
	}

	/// <summary>
	/// Takes the card's troop into a lane and zone, then tells the listeners it has deployed.
	/// </summary>
	public void Deploy(Card troopCard, Team troopTeam, LaneID lane, ZoneID zone) {
		card = troopCard;
		SetType(troopCard.troopType, troopCard.troopSize, troopTeam);
		attackPoints = troopCard.attackPoints;
		healthPoints = troopCard.healthPoints;
		laneID = lane;
		zoneID = zone;
		name = team + " " + troopCard.cardName;
		UpdateLabel();
		if(FinishedDeployingTroopSpriteEvent != null) FinishedDeployingTroopSpriteEvent(this);
	}

	public void UpdateLabel() {
		if(label != null && card != null) label.Text = card.cardName + " " + attackPoints + "/" + healthPoints + " " + laneID + " " + zoneID;
	}

	/// <summary>
	/// Lowers health; a troop with none left is killed. Returns true when it was killed.
	/// </summary>
	public bool TakeDamage(int damage) {
		healthPoints = Mathf.Max(0, healthPoints - damage);
		UpdateLabel();
		if(healthPoints > 0) return false;
		Kill();
		return true;
	}

	public void Heal(int points) {
		healthPoints = Mathf.Min(card.maxHealthPoints, healthPoints + points);
		UpdateLabel();
	}

	public void Kill() {
		if(TroopKilledEvent != null) TroopKilledEvent(this);
		Destroy(gameObject);
	}
}
