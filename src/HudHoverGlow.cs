using UnityEngine;

/// <summary>
/// Makes the title's glow sprite pulse while the story shows; the title removes it once tapped.
/// </summary>
public class HudHoverGlow : MonoBehaviour {
	public PackedSprite glowSprite;

	public void Update() {
		glowSprite.SetColor(new Color(1, 1, 1, 0.5f + 0.5f * Mathf.Sin(Time.time * 4)));
	}
}
