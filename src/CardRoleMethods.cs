/// <summary>
/// Display names of the card roles.
/// </summary>
public static class CardRoleMethods {
	public static string FriendlyName(CardRole role) {
		switch(role) {
			case CardRole.PUSH_MOVE: return "Push";
			case CardRole.REENFORCEMENT: return "Reinforcement";
			case CardRole.TACTIC: return "Tactic";
			default: return "Unit";
		}
	}
}
