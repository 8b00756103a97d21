/// <summary>
/// One card row with every column kept as a raw string; numbers, role, rarity and lane priorities
/// are all still text here.
/// </summary>
public class CsvCard : Csv {

	public string code;
	public string owner;
	public string race;
	public string role;
	public string type;
	public string tactic_targets;
	public string name;
	public string ap;
	public string hp;
	public string cost;
	public string meta_cost;
	public string hand_priority;
	public string lane_priorities;
	public string size;
	public string rarity;
	public string ability1;
	public string ability1param;
	public string ability2;
	public string ability2param;
}
