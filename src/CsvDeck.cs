/// <summary>
/// One deck row as strings: a deck name, a card and its quantity.
/// </summary>
public class CsvDeck : Csv {

	public string deck_name;
	public string card;
	public string qty;
}
