using UnityEngine;

public class TutorialManager : MonoBehaviour
{
	private static TutorialManager _thisInstance;
	public static TutorialManager S { get { return _thisInstance; } }

	public void Awake() {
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


	public void Reset ()
	{
	}

	public void OnEnable()
	{
	}
	
	public void OnDisable()
	{
	}
	
	public void Continue()
	{
	}

	public void ContinueWithoutTapping()
	{
	}

	void DisableAllTroopSpriteTaps()
	{
	}

	void EnableAllTroopSpriteTaps()
	{
	}

	void ShowArrowStraight(Vector2 pos)
	{
	}
	
	/// <summary>
	/// The overload without a rotation takes only a position.
	/// </summary>
	void ShowArrowStraight(Vector2 pos, Quaternion rotation)
	{
	}
	
	void ShowArrow45(Vector2 pos)
	{
	}
	
	void ShowArrow45(Vector2 pos, Quaternion rotation)
	{
	}
	
	public void HideArrows()
	{
	}

	public void NumeralTappedEventHandler(NumeralButton numeralButton)
	{
	}

	public void CombatCardSingleTapEventHandler(CombatCard combatCard)
	{
	}

	public void LaneButtonTapEventHandler()
	{
	}

	public void FinishedDeployingTroopSpriteEventHandler(TroopSprite troopSprite)
	{
	}

	public void MathButtonTappedEventHandler(UIStateToggleBtn button)
	{
	}

	public void ClearTappedEventHandler()
	{
	}

	public void AdvancementPhaseFinishedEventHandler()
	{
	}

	public void CardSuccessfullyUsedEventHandler(Card card)
	{
	}

	public void FightButtonTappedEventHandler()
	{
	}

	public string GetRandomProtip()
	{
		return SpeechManager.RandomQuote("Tutorial", "protip");
	}

	public void SaveState(ES2Writer writer)
	{
		writer.Write(_step, "tutorialMgr._step");
	}

	public void RestoreState(ES2Reader reader)
	{
		_step = reader.Read<int>("tutorialMgr._step");
	}
}
