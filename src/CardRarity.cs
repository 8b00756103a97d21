/// <summary>
/// How rare a card is, as named in the card sheet's rarity column.
/// </summary>
public enum CardRarity { COMMON, UNCOMMON, RARE, EPIC }
