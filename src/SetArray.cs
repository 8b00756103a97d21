/// <summary>
/// A named set of cards (one per owner in the card sheet) and its card background.
/// </summary>
public class SetArray {
	private string _name;

	public SetArray(string name) {
		_name = name;
	}

	public string name { get { return _name; } }
	public string backgroundPath { get { return _name; } }
}
