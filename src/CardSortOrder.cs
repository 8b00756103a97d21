/// <summary>
/// The orders the deck editor's sort button steps through: by duty (role), troop type, name
/// (alpha) and cost, as its four sort indicators show.
/// </summary>
public enum CardSortOrder { Role, Type, Alpha, Cost }
