using UnityEngine;
using System.Collections;

public class TutorialManager : MonoBehaviour
{
	private static TutorialManager _thisInstance;
	public static TutorialManager S { get { return _thisInstance; } }

	public void Awake()
	{
		_thisInstance = this;
	}

	/// <summary>
	/// Set while the tutorial battle runs; cards and the enlarged card read it.
	/// </summary>
	public static bool ACTIVE;

	public enum TutorialMode {Normal, Fast};
	/// <summary>
	/// Starts in Normal mode until something switches it to Fast.
	/// </summary>
	private TutorialMode _mode = TutorialMode.Normal;

	public PlayerAI gunnyAI;
	public GameObject arrowStraight;
	public GameObject arrow45;
	
	/// <summary>
	/// -1 means the tutorial has not yet reached its first step.
	/// </summary>
	private int _step = -1;

	// The following are put in here to make 
	// pausing in the debugger easier. Stay away, please
	// and don't try to use them in your code...
	private int _nextStep = -1;
	/// <summary>
	/// The step numbers in these names tie the counters to particular tutorial steps, so
	/// renumbering the steps leaves the names wrong.
	/// </summary>
	private int _clearsTappedOnStep18 = 0;
	private int _gruntsDeployedOnStep31 = 0;
	private GameObject _blueGruntCardGO1;
	private GameObject _blueGruntCardGO2;
	private GameObject _blueGruntCardGO3;
	private GameObject _blueGruntCardGO4;
	private GameObject _blueGruntCardGO5;
	private GameObject _blueGungHoCardGO1;

	/// <summary>
	/// The steps by number: what each waits for (Tap: Continue; Numeral; Math:button; Clear;
	/// Card:name tapped; Lane; Used:name paid and deployed; Troop: the Grunts of step 31; Fight;
	/// Advanced), then its arrow (S straight, D at 45 degrees) and where it points. Its line is the
	/// dialog row of commander Tutorial, situation "step" and its number.
	/// </summary>
	static readonly string[] _steps =
	{
		"Tap", "Tap D 300 300", "Numeral S -300 -150", "Math:Add D -150 -250", "Numeral S -300 -150", "Clear D -200 -300",
		"Numeral S -300 -150", "Math:Multiply D -100 -250", "Numeral S -300 -150", "Clear D -200 -300",
		"Numeral S -300 -150", "Math:Subtract D -125 -250", "Numeral S -300 -150", "Clear D -200 -300",
		"Card:Gung-Ho S 250 -150", "Tap S 0 0", "Lane S 0 150", "Tap", "Clear D -200 -300",
		"Numeral S -300 -150", "Math:Multiply D -100 -250", "Numeral S -300 -150", "Card:Gung-Ho S 250 -150", "Used:Gung-Ho S 0 150",
		"Tap", "Math:Add D -150 -250", "Numeral S -300 -150", "Math:Add D -150 -250", "Numeral S -300 -150", "Tap",
		"Card:Grunt S 250 -150", "Troop S 0 50", "Fight S 400 -330", "Advanced", "Tap", "Advanced", "Tap"
	};

	/// <summary>
	/// Starts the tutorial battle at its first step. The tutorial deck is dealt unshuffled: five
	/// Grunts, then the Gung-Ho. gunnyAI plays Fancybot once step 34 is tapped on; turbo mode skips
	/// the waits.
	/// </summary>
	public void Reset ()
	{
		_step = -1;
		_clearsTappedOnStep18 = 0;
		_gruntsDeployedOnStep31 = 0;
		_mode = PersistenceMgr.S.isTurboMode ? TutorialMode.Fast : TutorialMode.Normal;
		GameObject hand = BattleMgr.S.CardHandGO;
		_blueGruntCardGO1 = hand.FindChild("TopLeft");
		_blueGruntCardGO2 = hand.FindChild("TopCenter");
		_blueGruntCardGO3 = hand.FindChild("TopRight");
		_blueGruntCardGO4 = hand.FindChild("BottomLeft");
		_blueGruntCardGO5 = hand.FindChild("BottomCenter");
		_blueGungHoCardGO1 = hand.FindChild("BottomRight");
		gunnyAI.enabled = false;
		ContinueWithoutTapping();
	}

	public void OnEnable()
	{
		Calculator.NumeralTappedEvent += NumeralTappedEventHandler;
		Calculator.MathButtonTappedEvent += MathButtonTappedEventHandler;
		Calculator.ClearTappedEvent += ClearTappedEventHandler;
		CombatCard.CombatCardSingleTapEvent += CombatCardSingleTapEventHandler;
		LaneButton.LaneButtonTapEvent += LaneButtonTapEventHandler;
		TroopSprite.FinishedDeployingTroopSpriteEvent += FinishedDeployingTroopSpriteEventHandler;
		DeploymentManager.CardSuccessfullyUsedEvent += CardSuccessfullyUsedEventHandler;
		Dashboard.FightButtonTappedEvent += FightButtonTappedEventHandler;
		Battlefield.AdvancementPhaseFinishedEvent += AdvancementPhaseFinishedEventHandler;
	}
	
	public void OnDisable()
	{
		Calculator.NumeralTappedEvent -= NumeralTappedEventHandler;
		Calculator.MathButtonTappedEvent -= MathButtonTappedEventHandler;
		Calculator.ClearTappedEvent -= ClearTappedEventHandler;
		CombatCard.CombatCardSingleTapEvent -= CombatCardSingleTapEventHandler;
		LaneButton.LaneButtonTapEvent -= LaneButtonTapEventHandler;
		TroopSprite.FinishedDeployingTroopSpriteEvent -= FinishedDeployingTroopSpriteEventHandler;
		DeploymentManager.CardSuccessfullyUsedEvent -= CardSuccessfullyUsedEventHandler;
		Dashboard.FightButtonTappedEvent -= FightButtonTappedEventHandler;
		Battlefield.AdvancementPhaseFinishedEvent -= AdvancementPhaseFinishedEventHandler;
	}
	
	/// <summary>
	/// The player's tap on a step that only says something.
	/// </summary>
	public void Continue()
	{
		_continueOn("Tap");
	}

	/// <summary>
	/// Moves to the next step: the Grunts' cards take taps from step 30, Fancybot plays from step
	/// 35, and past the last step the tutorial ends at the main menu.
	/// </summary>
	public void ContinueWithoutTapping()
	{
		_step++;
		LogMgr.S.Debugg("TutorialManager - ContinueWithoutTapping: " + _step);
		HideArrows();
		StopAllCoroutines();
		DisableAllTroopSpriteTaps();
		foreach(GameObject cardGO in new[] { _blueGruntCardGO1, _blueGruntCardGO2, _blueGruntCardGO3, _blueGruntCardGO4, _blueGruntCardGO5 })
		{
			cardGO.GetComponent<CombatCard>().tapEnabled = _step >= 30;
		}
		if(_step == 35)
		{
			gunnyAI.enabled = true;
			if(BattleMgr.S.turnMgr.currentTeam == Team.Enemy) gunnyAI.TurnStartedEventHandler();
		}
		if(_step < _steps.Length)
		{
			StartCoroutine(_showStep());
			return;
		}
		EnableAllTroopSpriteTaps();
		PersistenceMgr.S.tutorialPointsGot = true;
		PersistenceMgr.S.SavePrefs();
		ACTIVE = false;
		// The finished tutorial battle is no longer one to resume.
		ES2.Delete("Game");
		SoundMgr.S.RestartLoopedTheme(SoundMgr.SoundName.ThemeMain);
		Application.LoadLevel("MainMenu");
	}

	/// <summary>
	/// Says the step's line in the speech bubble and shows its arrow, after a pause unless Fast.
	/// </summary>
	IEnumerator _showStep()
	{
		if(_mode == TutorialMode.Normal) yield return new WaitForSeconds(0.5f);
		BattleMgr.S.yellowSpriteText.Text = SpeechManager.RandomQuote("Tutorial", "step" + _step);
		The.S.speechMgr.state = SpeechManager.State.Talking;
		string[] row = _steps[_step].Split(' ');
		if(row.Length == 1) yield break;
		Vector2 pos = new Vector2(int.Parse(row[2]), int.Parse(row[3]));
		if(row[1] == "S") ShowArrowStraight(pos); else ShowArrow45(pos);
	}

	/// <summary>
	/// Moves on when the current step waits for what the player just did.
	/// </summary>
	void _continueOn(string done)
	{
		if(ACTIVE && _step >= 0 && _steps[_step].Split(' ')[0] == done) ContinueWithoutTapping();
	}

	void DisableAllTroopSpriteTaps()
	{
		foreach(TroopSprite troop in FindObjectsOfType<TroopSprite>()) troop.tapEnabled = false;
	}

	void EnableAllTroopSpriteTaps()
	{
		foreach(TroopSprite troop in FindObjectsOfType<TroopSprite>()) troop.tapEnabled = true;
	}

	void ShowArrowStraight(Vector2 pos)
	{
		ShowArrowStraight(pos, Quaternion.identity);
	}
	
	/// <summary>
	/// The overload without a rotation takes only a position.
	/// </summary>
	void ShowArrowStraight(Vector2 pos, Quaternion rotation)
	{
		arrowStraight.transform.localPosition = pos;
		arrowStraight.transform.localRotation = rotation;
		arrowStraight.SetActive(true);
	}
	
	void ShowArrow45(Vector2 pos)
	{
		ShowArrow45(pos, Quaternion.identity);
	}
	
	void ShowArrow45(Vector2 pos, Quaternion rotation)
	{
		arrow45.transform.localPosition = pos;
		arrow45.transform.localRotation = rotation;
		arrow45.SetActive(true);
	}
	
	public void HideArrows()
	{
		arrowStraight.SetActive(false);
		arrow45.SetActive(false);
	}

	public void NumeralTappedEventHandler(NumeralButton numeralButton)
	{
		_continueOn("Numeral");
	}

	public void CombatCardSingleTapEventHandler(CombatCard combatCard)
	{
		_continueOn("Card:" + combatCard.card.cardName);
	}

	public void LaneButtonTapEventHandler()
	{
		_continueOn("Lane");
	}

	/// <summary>
	/// Step 31 moves on once all five Grunts are deployed.
	/// </summary>
	public void FinishedDeployingTroopSpriteEventHandler(TroopSprite troopSprite)
	{
		if(_step == 31 && troopSprite.team == Team.Human && troopSprite.card.cardName == "Grunt") _gruntsDeployedOnStep31++;
		if(_gruntsDeployedOnStep31 == 5) _continueOn("Troop");
	}

	public void MathButtonTappedEventHandler(UIStateToggleBtn button)
	{
		_continueOn("Math:" + button.name);
	}

	/// <summary>
	/// Step 18 moves on at the third clear.
	/// </summary>
	public void ClearTappedEventHandler()
	{
		if(_step == 18 && ++_clearsTappedOnStep18 < 3) return;
		_continueOn("Clear");
	}

	public void AdvancementPhaseFinishedEventHandler()
	{
		_continueOn("Advanced");
	}

	public void CardSuccessfullyUsedEventHandler(Card card)
	{
		_continueOn("Used:" + card.cardName);
	}

	public void FightButtonTappedEventHandler()
	{
		_continueOn("Fight");
	}

	public string GetRandomProtip()
	{
		return SpeechManager.RandomQuote("Tutorial", "protip");
	}

	public void SaveState(ES2Writer writer)
	{
		writer.Write(_step, "tutorialMgr._step");
		writer.Write(ACTIVE, "tutorialMgr.ACTIVE");
		writer.Write(_clearsTappedOnStep18, "tutorialMgr._clearsTappedOnStep18");
		writer.Write(_gruntsDeployedOnStep31, "tutorialMgr._gruntsDeployedOnStep31");
	}

	public void RestoreState(ES2Reader reader)
	{
		_step = reader.Read<int>("tutorialMgr._step");
		ACTIVE = reader.Read<bool>("tutorialMgr.ACTIVE");
		_clearsTappedOnStep18 = reader.Read<int>("tutorialMgr._clearsTappedOnStep18");
		_gruntsDeployedOnStep31 = reader.Read<int>("tutorialMgr._gruntsDeployedOnStep31");
	}
}
