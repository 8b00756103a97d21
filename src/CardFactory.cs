/// <summary>
/// Finds cards in the card tables that CsvMgr loads.
/// </summary>
public static class CardFactory {
	/// <summary>
	/// The card with that name; a name that the set does not hold is looked up among all cards.
	/// </summary>
	public static Card GetCardByName(string cardName, string setName) {
		Card card;
		if(cardName == null || !CsvMgr.S.cardLookup.TryGetValue(cardName, out card)) return null;
		return card;
	}

	public static Card GetCardByCode(string code) {
		foreach(Card card in CsvMgr.S.cardLookup.Values) {
			if(card.code == code) return card;
		}
		return null;
	}
}
