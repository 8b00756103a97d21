/// <summary>
/// One log row as strings: timestamp, level and message.
/// </summary>
public class CsvLog : Csv {

	public string timestamp;
	public string level;
	public string message;
}
