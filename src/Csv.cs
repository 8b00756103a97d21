/// <summary>
/// Empty base class that links every Csv row type to the ICsv interface.
/// </summary>
public class Csv : ICsv {
}
