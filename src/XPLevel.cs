using System.Collections.Generic;

/// <summary>
/// Level data parsed from a level row, with a multiplier for each enemy commander.
/// </summary>
public class XPLevel {

	/// <summary>
	/// This dictionary is never created here, so whoever fills it must create it.
	/// </summary>
	public Dictionary<EnemyCommander, float> multiplier;

	private int _level;
	private int _xp;
	private string _levelUpFlavorText;
	private int _startingHealth;
	private int _maxCalcSize;
	private int _maxCalcSizeCalculord;
	private int _maxCardsInHand;

	public int level {
		set { this._level = value; }
	}

	public int xp {
		set { this._xp = value; }
	}

	public string levelUpFlavorText {
		set { this._levelUpFlavorText = value; }
	}

	public int startingHealth {
		set { this._startingHealth = value; }
	}

	public int maxCalcSize {
		set { this._maxCalcSize = value; }
	}

	public int maxCalcSizeCalculord {
		set { this._maxCalcSizeCalculord = value; }
	}

	public int maxCardsInHand {
		set { this._maxCardsInHand = value; }
	}
}
