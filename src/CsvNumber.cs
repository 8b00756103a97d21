/// <summary>
/// One number row as strings, with commander and rarity columns.
/// </summary>
public class CsvNumber : Csv {

	public string number;
	public string commander;
	public string rarity;
}
