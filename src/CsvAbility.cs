/// <summary>
/// One ability row, with each column kept as a string.
/// </summary>
public class CsvAbility : Csv {
	
	public string name;
	public string big_card;
}
