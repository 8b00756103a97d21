/// <summary>
/// Depth layers that FixedSpriteLayer keeps a sprite on.
/// </summary>
public enum SpriteLayer { Background, Battlefield, Cards, GUI, Overlay }
