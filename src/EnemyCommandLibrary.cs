using System.Collections.Generic;

/// <summary>
/// The enemy's playbooks: the hand buckets a commander plays from, in order, each turn.
/// Easier commanders hold back their best cards; harder ones lead with them.
/// </summary>
public static class EnemyCommandLibrary {
	public static readonly List<AI.HandPriority> easyCommanderCommands = new List<AI.HandPriority> { AI.HandPriority.LOW, AI.HandPriority.YOLO };
	public static readonly List<AI.HandPriority> mediumCommanderCommands = new List<AI.HandPriority> { AI.HandPriority.MEDIUM, AI.HandPriority.LOW, AI.HandPriority.YOLO };
	public static readonly List<AI.HandPriority> hardCommanderCommands = new List<AI.HandPriority> { AI.HandPriority.HIGH, AI.HandPriority.MEDIUM, AI.HandPriority.LOW };
	public static readonly List<AI.HandPriority> expertCommanderCommands = new List<AI.HandPriority> { AI.HandPriority.HIGH, AI.HandPriority.MEDIUM, AI.HandPriority.LOW, AI.HandPriority.YOLO };
}
