/// <summary>
/// Commander data parsed from a commander row.
/// </summary>
public class CommanderInfo {

	private string _name;
	private EnemyCommander _enemyCommander;
	/// <summary>
	/// Difficulty level. CommanderAvatar.UpdateWithDifficulty shows the first commander whose level
	/// equals the one asked for.
	/// </summary>
	private int _level;
	private int _hp;
	private int _handSize;
	private int[] _meta;

	public string name {
		get { return this._name; }
		set { this._name = value; }
	}

	public EnemyCommander enemyCommander {
		get { return this._enemyCommander; }
		set { this._enemyCommander = value; }
	}

	public int level {
		get { return this._level; }
		set { this._level = value; }
	}

	public int hp {
		get { return this._hp; }
		set { this._hp = value; }
	}

	public int handSize {
		get { return this._handSize; }
		set { this._handSize = value; }
	}

	public int[] meta {
		get { return this._meta; }
		set { this._meta = value; }
	}
}
