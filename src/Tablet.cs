using UnityEngine;

/// <summary>
/// The tablet's current orientation, read from the screen's shape.
/// </summary>
public static class Tablet {
	public static Orientation orientation {
		get { return Screen.width >= Screen.height ? Orientation.landscape : Orientation.portrait; }
	}
}
