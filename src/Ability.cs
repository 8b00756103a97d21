/// <summary>
/// Ability name and description.
/// </summary>
public class Ability {

	private string _name;
	private string _description;

	public string name {
		get { return this._name; }
		set { this._name = value; }
	}

	public string description {
		get { return this._description; }
		set { this._description = value; }
	}
}
