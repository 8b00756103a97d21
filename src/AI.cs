/// <summary>
/// The enemy's card priorities: the hand bucket a card is played from, and the keys of a card's
/// lane priority entries ("Hallway:HIGH" gives LANE Hallway, PRIORITY HIGH).
/// </summary>
public class AI {
	public enum HandPriority { HIGH, MEDIUM, LOW, YOLO }
	public enum LanePriority { LANE, PRIORITY }
}
