/// <summary>
/// Keys of the player preferences that SaveLoad keeps.
/// </summary>
public static class SaveKeys {
	/// <summary>
	/// The deck the player goes into battle with, whose numerals the calculator deals.
	/// </summary>
	public const string playerprCurrentDeckName = "currentDeckName";
	/// <summary>
	/// Colour mask of the numeral card skin (BattleMgr.SkinCardMulticolorMask).
	/// </summary>
	public const string playerprBravoSkin = "bravoSkin";
}
