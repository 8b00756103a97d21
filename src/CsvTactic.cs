/// <summary>
/// One tactic row as strings: a name plus small_card and big_card columns.
/// </summary>
public class CsvTactic : Csv {
	
	public string name;
	public string small_card;
	public string big_card;
}
