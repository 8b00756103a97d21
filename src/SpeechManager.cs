using UnityEngine;
using System.Collections;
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

	/// <summary>
	/// Talking shows the enemy's speech bubble; Default hides it.
	/// </summary>
	public State state {
		set {
			_state = value;
			BattleMgr.S.yellowBubbleGO.SetActive(value == State.Talking);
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
		_maxLineLength = 24;
	}

	/// <summary>
	/// Speaks the specified situation.
	/// </summary>
	/// <param name="situation">The dictionary key for the speech situation</param>
	/// <param name="wait">If set to <c>true</c> wait.</param>
	/// <param name="turn">Speaks only on this turn of the enemy's (-1: on any turn).</param>
	public void Speak(string situation, bool wait=true, int turn=-1) {
		// The tutorial's lines hold the bubble: the opponent keeps quiet.
		if(TutorialManager.ACTIVE) return;
		if(turn != -1 && turn != BattleMgr.S.turnMgr.currentTurnCounts[(int)Team.Enemy]) return;
		string quote = RandomQuote(CsvMgr.S.commanderDict[GameMgr.S.opposingCommander].name, situation);
		if(quote == "") return;
		CsvMgr.S.UseDialog(quote);
		// A line that does not wait cuts the waiting ones short.
		if(!wait) StopAllCoroutines();
		StartCoroutine(_say(quote, wait));
	}

	/// <summary>
	/// Breaks the quote into lines of at most _maxLineLength letters, word by word, and shows it;
	/// with wait, the line shown first gets its reading time (a twentieth of a second a letter).
	/// </summary>
	IEnumerator _say(string quote, bool wait) {
		if(wait && _state == State.Talking) yield return new WaitForSeconds(_lastQuoteLength * 0.05f);
		_text = "";
		_currentLineLength = 0;
		foreach(string word in quote.Split(' ')) {
			_nextWord = word;
			if(_currentLineLength > 0) {
				bool newLine = _currentLineLength + 1 + _nextWord.Length > _maxLineLength;
				_text += newLine ? "\n" : " ";
				_currentLineLength = newLine ? 0 : _currentLineLength + 1;
			}
			_text += _nextWord;
			_currentLineLength += _nextWord.Length;
		}
		_lastQuoteLength = quote.Length;
		_currentQuoteCount++;
		LogMgr.S.Debugg("SpeechManager - Speak " + _currentQuoteCount + ": " + quote);
		_spriteText = BattleMgr.S.yellowSpriteText;
		_spriteText.Text = _text;
		state = State.Talking;
	}

	/// <summary>
	/// Hides all speech, making all dialog boxes disappear.
	/// </summary>
	public void HideAllSpeech() {
		state = State.Default;
	}
}
