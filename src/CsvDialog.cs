/// <summary>
/// One dialog row as strings: commander, situation and quote columns.
/// </summary>
public class CsvDialog : Csv {

	public string commander;
	public string situation;
	public string quote;
}
