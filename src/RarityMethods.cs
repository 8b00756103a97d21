/// <summary>
/// Display names of the card rarities.
/// </summary>
public static class RarityMethods {
	public static string FriendlyName(CardRarity rarity) {
		string name = rarity.ToString().ToLower();
		return char.ToUpper(name[0]) + name.Substring(1);
	}
}
