/// <summary>
/// What a card does when played, as named in the card sheet's role column.
/// </summary>
public enum CardRole { UNIT, PUSH_MOVE, REENFORCEMENT, TACTIC }
