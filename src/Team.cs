/// <summary>
/// The two sides of a battle: the player (blue) and the enemy (yellow).
/// </summary>
public enum Team { Human, Enemy }
