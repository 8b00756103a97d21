/// <summary>
/// The zones of a lane, from the player's end to the enemy's.
/// </summary>
public enum ZoneID { Zero, One, Two, Three, Four, Five, Length }
