/// <summary>
/// The medals a battle can award, each with the ID that is saved for it.
/// </summary>
public class ECMedalType {
  /// <summary>
  /// Each medal is one of these fourteen shared instances, and since the constructor is private no
  /// others can be made, so two medals can be compared by reference and the ID string is each
  /// medal's only data.
  /// </summary>
  public static readonly ECMedalType BARBARIAN = new ECMedalType("barbarian");
  public static readonly ECMedalType BORDER_GUARD = new ECMedalType("border_guard");
  public static readonly ECMedalType COLLECTOR = new ECMedalType("collector");
  public static readonly ECMedalType EPIC_COLLECTOR = new ECMedalType("epic_collector");
  public static readonly ECMedalType EPIC_STAR_NERD = new ECMedalType("epic_star_nerd");
  public static readonly ECMedalType HOPLITE = new ECMedalType("hoplite");
  public static readonly ECMedalType INDESTRUCTIBLE = new ECMedalType("indestructible");
  public static readonly ECMedalType INVADER = new ECMedalType("invader");
  public static readonly ECMedalType MASTER_KILLER = new ECMedalType("master_killer");
  public static readonly ECMedalType PERFECTIONIST = new ECMedalType("perfectionist");
  public static readonly ECMedalType PURPLE_HEART = new ECMedalType("purple_heart");
  public static readonly ECMedalType SHOCK_AND_AWE = new ECMedalType("shock_and_awe");
  public static readonly ECMedalType TACTICIAN = new ECMedalType("tactician");
  public static readonly ECMedalType TRUE_CALCULORD = new ECMedalType("true_calculord");

  private string _medalID;

  /// <summary>
  /// Private, so the set of medals is fixed to the fields above; the ID is stored as given, with no
  /// check for null or duplicates.
  /// </summary>
  private ECMedalType(string medalID) {
    _medalID = medalID;
  }

  /// <summary>
  /// Read-only, so a medal's ID cannot change after construction.
  /// </summary>
  public string medalID { get { return _medalID; } }
}
