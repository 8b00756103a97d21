/// <summary>
/// Commander data parsed from a commander row. Every field is write-only.
/// </summary>
public class CommanderInfo {

	private string _name;
	private EnemyCommander _enemyCommander;
	private int _level;
	private int _hp;
	private int _handSize;
	private int[] _meta;

	public string name {
		set { this._name = value; }
	}

	public EnemyCommander enemyCommander {
		set { this._enemyCommander = value; }
	}

	public int level {
		set { this._level = value; }
	}

	public int hp {
		set { this._hp = value; }
	}

	public int handSize {
		set { this._handSize = value; }
	}

	public int[] meta {
		set { this._meta = value; }
	}
}
