/// <summary>
/// What a tactic card is played on, as named in the card sheet's tactic_targets column.
/// </summary>
public enum TacticTargetType { NONE, LANE, ALL_LANES, ENEMY_HAND }
