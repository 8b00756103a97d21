using UnityEngine;

/// <summary>
/// Plays the ending sequence or only the scrolling credits.
/// </summary>
public class Ending : MonoBehaviour {
    /// <summary>
    /// Seconds between characters when text is revealed slowly.
    /// </summary>
    public const float slowTextDelay = 0.15f;
    /// <summary>
    /// Seconds between credit scroll steps, measured against timeSinceLastScroll.
    /// </summary>
    public const float scrollDelay = 0.1f;

    public PackedSprite backgroundSprite;
    public PackedSprite hateBitSprite;
    public SpriteText creditsLabel;
    public PackedSprite rainbowSprite;

    private float timeSinceLastScroll;    // time elapsed since last scroll

    private bool _isEnding;
    private bool isScroll;
    private bool _isEnded;

    public bool isVictory {
        set {
        }
    }

    public bool isScrolling {
        set {
        }
    }

    public void Awake() {
    }
    public void Update() {
    }
    public void Reset() {
    }
    public void PlayEnding() {
    }
    public void PlayOnlyCredits() {
    }
}
