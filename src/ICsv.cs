/// <summary>
/// A row read from one of the CSV tables.
/// </summary>
public interface ICsv {}
