/// <summary>
/// Ability name and description. Both are write-only.
/// </summary>
public class Ability {

	private string _name;
	private string _description;

	public string name {
		set { this._name = value; }
	}

	public string description {
		set { this._description = value; }
	}
}
