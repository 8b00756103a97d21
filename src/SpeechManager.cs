using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Handles all speech, including the main speaker and the allies.
/// </summary>
public class SpeechManager : MonoBehaviour {

	/// <summary>
	/// Default = idle
	/// Talking = Dialog box appears for generic battle dialog
	/// </summary>
	public enum State { Default, Talking }

	/// <summary>
	/// The line lengths and quote count are counters for breaking dialog text into lines, not text
	/// themselves.
	/// </summary>
	private int _maxLineLength;
	private int _currentLineLength;
	private int _lastQuoteLength;
	private string _nextWord;
	private string _text;
	private int _currentQuoteCount;
	private SpriteText _spriteText;
	private State _state;

	public State state {
		set {
		}
	}

	///////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// A random quote of the dialog table for the commander and situation; empty when none is left.
	/// </summary>
	public static string RandomQuote(string commander, string situation) {
		List<ICsv> quotes = CsvMgr.S.dialogPool.FindAll(row => ((CsvDialog)row).commander == commander && ((CsvDialog)row).situation == situation);
		return quotes.Count == 0 ? "" : ((CsvDialog)quotes[Random.Range(0, quotes.Count)]).quote;
	}

	public void Awake() {
	}

	/// <summary>
	/// Speaks the specified situation.
	/// </summary>
	/// <param name="situation">The dictionary key for the speech situation</param>
	/// <param name="wait">If set to <c>true</c> wait.</param>
	public void Speak(string situation, bool wait=true, int turn=-1) {
	}

	/// <summary>
	/// Hides all speech, making all dialog boxes disappear.
	/// </summary>
	public void HideAllSpeech() {
	}
}
