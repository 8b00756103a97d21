/// <summary>
/// How a tablet is held.
/// </summary>
public enum Orientation { portrait, landscape }
