/// <summary>
/// Attack and health points plus a troop type. CombatCard.RedrawCard shows a badge only for the
/// Mutate and Vehicle types; every other type shows none.
/// </summary>
public class Troop {

	public enum Type {

		None,
		Soldier,
		Mutate,
		Vehicle,
		Instant,
		TargetLane,
		AllLanes
	}

	private int _attackPoints;
	private int _healthPoints;
	private Troop.Type _type;

	public int attackPoints {
		get { return this._attackPoints; }
		set { this._attackPoints = value; }
	}

	public int healthPoints {
		get { return this._healthPoints; }
		set { this._healthPoints = value; }
	}

	public Troop.Type type {
		get { return this._type; }
		set { this._type = value; }
	}
}
