using System.Collections.Generic;

/// <summary>
/// The card sets of the card sheet, one per owner, in the order the sheet first names them.
/// </summary>
public class TKDataProvider {
	private static TKDataProvider _db = new TKDataProvider();
	public static TKDataProvider DB { get { return _db; } }

	public SetArray GetSetAt(int index) {
		List<string> owners = new List<string>();
		foreach(Card card in CsvMgr.S.cardLookup.Values) {
			if(!owners.Contains(card.owner)) owners.Add(card.owner);
		}
		return new SetArray(owners[index]);
	}
}
