/*
 * Holds one experience level's settings as plain properties, plus a public multiplier map keyed by
 * enemy commander.
 */
using System.Collections.Generic;

public class XPLevel {

	/// <summary>
	/// Null until assigned; reading a commander missing from it throws KeyNotFoundException.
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
		get { return this._level; }
		set { this._level = value; }
	}

	public int xp {
		get { return this._xp; }
		set { this._xp = value; }
	}

	public string levelUpFlavorText {
		get { return this._levelUpFlavorText; }
		set { this._levelUpFlavorText = value; }
	}

	public int startingHealth {
		get { return this._startingHealth; }
		set { this._startingHealth = value; }
	}

	public int maxCalcSize {
		get { return this._maxCalcSize; }
		set { this._maxCalcSize = value; }
	}

	public int maxCalcSizeCalculord {
		get { return this._maxCalcSizeCalculord; }
		set { this._maxCalcSizeCalculord = value; }
	}

	public int maxCardsInHand {
		get { return this._maxCardsInHand; }
		set { this._maxCardsInHand = value; }
	}
}
