/// <summary>
/// Set while the card table walks back to its resting rotation; card taps wait for it.
/// </summary>
public static class InfiniteTable {
	public static bool walkingBackToRotation;
}
