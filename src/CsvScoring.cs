/// <summary>
/// One scoring row as strings: an event name and its amount.
/// </summary>
public class CsvScoring : Csv {

	public string event_name;
	public string amount;
}
