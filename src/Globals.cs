/// <summary>
/// Flags shared by the menu screens while they move in and out.
/// </summary>
public static class Globals {
	public static bool isClosing;
	public static bool isMuted;
	public static bool skipLoadSceneMethods;
	/// <summary>
	/// Horizontal offset that centres the menus on wider screens.
	/// </summary>
	public static float centerOffset;
}
