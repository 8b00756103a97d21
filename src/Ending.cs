/*
 * Plays the end screen. PlayEnding reveals the ending text one character per slowTextDelay, then
 * appends the credits and scrolls them upward; PlayOnlyCredits goes straight to the scroll. Update
 * drives both phases from one timer, which isScrolling resets when scrolling starts. Only the
 * ending flags are saved and restored.
 */
using UnityEngine;

public class Ending : MonoBehaviour {
    private static Ending _thisInstance;
    public static Ending S { get { return _thisInstance; } }

    public const float slowTextDelay = 0.15f;
    public const float scrollDelay = 0.1f;

    public PackedSprite backgroundSprite;
    public PackedSprite hateBitSprite;
    public SpriteText creditsLabel;
    public PackedSprite rainbowSprite;

    private float timeSinceLastScroll;    // time elapsed since last scroll

    private bool _isEnding;
    private bool isScroll;
    private bool _isEnded;

    private const string endingText = "HATE BIT FALLS SILENT.\nTHE NUMERALS ARE FREE.";
    private const string creditsText = "A MATH WAR\n\nMADE BY\nTHE ABACUS GUILD\n\nTESTED BY\nEVERY COMMANDER WHO LOST\n\nTHANK YOU FOR PLAYING";

    public bool isVictory {
        set {
            rainbowSprite.Hide(!value);
            hateBitSprite.Hide(!value);
        }
    }

    public bool isScrolling {
        set {
            isScroll = value;
            timeSinceLastScroll = 0;
        }
    }

    public void Awake() {
        _thisInstance = this;
        Reset();
    }

    /// <summary>
    /// Reveals the ending text, then scrolls the credits, cutting each line that passes the top.
    /// </summary>
    public void Update() {
        timeSinceLastScroll += Time.deltaTime;
        if(_isEnding && !isScroll && timeSinceLastScroll >= slowTextDelay) {
            timeSinceLastScroll = 0;
            // Each tick takes one more character of the ending text. This depends on the label
            // starting empty, as Reset leaves it.
            creditsLabel.Text = endingText.Substring(0, creditsLabel.Text.Length + 1);
            if(creditsLabel.Text == endingText) {
                creditsLabel.Text += "\n\n" + creditsText;
                isScrolling = true;
            }
        } else if(isScroll && timeSinceLastScroll >= scrollDelay) {
            timeSinceLastScroll = 0;
            // Each tick moves the label up 0.1. Once its local Y reaches 0.99, it moves back down
            // by 1 and its first line is cut, so the text keeps rolling while the label stays in
            // range.
            creditsLabel.transform.Translate(new Vector3(0, 0.1f, 0));
            if(creditsLabel.transform.localPosition.y < 0.99f) return;
            creditsLabel.transform.Translate(new Vector3(0, -1, 0));
            int cut = creditsLabel.Text.IndexOf('\n');
            // When no newline is left, a credits-only run resets the screen, and the ending goes
            // on to the debrief.
            if(cut >= 0) creditsLabel.Text = creditsLabel.Text.Substring(cut + 1);
            else if(!_isEnding) Reset();
            else {
                // Clearing both flags stops Update while the level loads; _isEnded records that
                // the ending finished.
                isScroll = _isEnding = false;
                _isEnded = true;
                // On to the debrief of the win that brought the ending.
                Application.LoadLevel("Debrief");
            }
        }
    }

    public void Reset() {
        isScroll = _isEnding = _isEnded = false;
        isVictory = false;
        backgroundSprite.Hide(true);
        creditsLabel.Hide(true);
        creditsLabel.Text = "";
        creditsLabel.transform.localPosition = Vector3.zero;
    }

    public void PlayEnding() {
        LogMgr.S.Debugg("Ending - PlayEnding");
        Reset();
        _isEnding = true;
        isVictory = true;
        backgroundSprite.Hide(false);
        creditsLabel.Hide(false);
    }

    public void PlayOnlyCredits() {
        LogMgr.S.Debugg("Ending - PlayOnlyCredits");
        Reset();
        backgroundSprite.Hide(false);
        creditsLabel.Hide(false);
        creditsLabel.Text = creditsText;
        isScrolling = true;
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
