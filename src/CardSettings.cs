/// <summary>
/// Card display settings; opponent is the opposing commander whose art Options cards take.
/// </summary>
public class CardSettings {
	private static CardSettings _instance = new CardSettings();
	public static CardSettings instance { get { return _instance; } }
	public int opponent { get { return (int)GameMgr.S.opposingCommander; } }
}
