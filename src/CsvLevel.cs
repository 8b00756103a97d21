/// <summary>
/// One level row as raw strings, with one mult_ column for each of seven named commanders.
/// </summary>
public class CsvLevel : Csv {

	public string level;
	public string xp;
	public string flavor_text;
	public string base_health;
	public string calculator_numerals;
	public string calculord_numerals;
	public string hand_cards;
	public string mult_FANCYBOT;
	public string mult_CPL_KRAK;
	public string mult_CYTOSINOR;
	public string mult_SGT_BLOK;
	public string mult_COSBLAST;
	public string mult_URACILLON;
	public string mult_HATE_BIT;
}
