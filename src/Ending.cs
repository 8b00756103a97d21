using UnityEngine;

/// <summary>
/// Plays the ending sequence or only the scrolling credits.
/// </summary>
public class Ending : MonoBehaviour {
    private static Ending _thisInstance;
    public static Ending S { get { return _thisInstance; } }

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
        _thisInstance = this;
    }
    public void Update() {
    }
    public void Reset() {
    }
    public void PlayEnding() {
    }
    public void PlayOnlyCredits() {
    }

    public void SaveState(ES2Writer writer) {
        writer.Write(_isEnding, "ending._isEnding");
        writer.Write(_isEnded, "ending._isEnded");
    }

    public void RestoreState(ES2Reader reader) {
        _isEnding = reader.Read<bool>("ending._isEnding");
        _isEnded = reader.Read<bool>("ending._isEnded");
    }
}
