/*
 * Keeps one persistent instance across scene loads that holds scene-editor references to managers
 * and object pools, and tears down scene screens in groups. Awake makes the first instance the
 * shared one and destroys any later copy. Each Unload method looks the screens up again, then
 * destroys the game objects of those in its group, skipping any not found.
 */
using UnityEngine;
using LumenWorks.Framework.IO.Csv;

public class The : MonoBehaviour {
	
	private static The _instance = null;
	/// <summary>
	/// Returns null until the first instance's Awake has run.
	/// </summary>
	public static The S { get { return _instance; } }

	// Drag in the scene editor
	public BattleTransitionManager battleTransitionMgr;
	public CsvMgr csvMgr;
	public DeckManager deckMgr;
	public GameMgr gameMgr;
	public LogMgr logMgr;
	public MedalMgr medalMgr;
	public PersistenceMgr persistenceMgr;
	public SoundMgr soundMgr;
	public SpeechManager speechMgr;
	public XPManager xpMgr;
	
	public Pooler bombEffectPool;
	public Pooler cardAbilityPool;
	public Pooler cardHologramPool;
	public Pooler cardListItemPool;
	public Pooler cardSkullPool;
	public Pooler combatCardPool;
	public Pooler combatCardYellowPool;
	public Pooler levelSelectBorderPool;
	public Pooler medalPool;
	public Pooler troopPool;
	public Pooler tubeSealPool;
	public Pooler unstablePhaserPool;
	
	private TitleTransition _titleTransition;
	private MainMenuManager _mainMenuMgr;
	private BattleMgr _battleMgr;
	private CombatCardExpanded _expandedCard;
	private Overlay _overlay;
	private TapToContinue _tapToContinue;
	private OptionsMenu _optionsMenu;
	private DeckEditor _deckEditor;
	private Store _store;
	private Ending _ending;
	
	private DebriefMgr _debriefMgr;
	
	public void UnloadTitle() {
		print("Unloading Title...");
		FindScreens();
		UnloadGO(_titleTransition);
	}
	
	public void UnloadMainMenu() {
		print("Unloading Main Menu...");
		FindScreens();
		UnloadGO(_mainMenuMgr);
		UnloadGO(_deckEditor);
		UnloadGO(_store);	
	}
	
	public void UnloadBattle() {
		print("Unloading Battle...");
		// FindObjectOfType returns one active instance of each type, or null, so screens absent
		// from the loaded scenes are left out.
		FindScreens();
		UnloadGO(_battleMgr);
		UnloadGO(_expandedCard);
		UnloadGO(_overlay);
		UnloadGO(_tapToContinue);
		UnloadGO(_ending);
		UnloadGO(_optionsMenu);
	}
	
	public void UnloadDebrief() {
		print("Unloading Debrief...");
		FindScreens();
		UnloadGO(_debriefMgr);
	}
	
	/// <summary>
	/// The screens come and go with the scenes, so they are looked up again before each unload.
	/// </summary>
	void FindScreens() {
		_titleTransition = FindObjectOfType<TitleTransition>();
		_mainMenuMgr = FindObjectOfType<MainMenuManager>();
		_battleMgr = FindObjectOfType<BattleMgr>();
		_expandedCard = FindObjectOfType<CombatCardExpanded>();
		_overlay = FindObjectOfType<Overlay>();
		_tapToContinue = FindObjectOfType<TapToContinue>();
		_optionsMenu = FindObjectOfType<OptionsMenu>();
		_deckEditor = FindObjectOfType<DeckEditor>();
		_store = FindObjectOfType<Store>();
		_ending = FindObjectOfType<Ending>();
		_debriefMgr = FindObjectOfType<DebriefMgr>();
	}

	public void Awake() {
		if(_instance == null) {
				// The first instance is kept through scene changes and becomes the one S returns.
				DontDestroyOnLoad(this.gameObject);
				_instance = this;
			} else {
				// This message reads NetMgr from the duplicate's own object, when that component and
				// its player are present.
				NetMgr netMgr = gameObject.GetComponent<NetMgr>();
				print("already have instance, destroying c/pstate:" 
					+ ( netMgr != null && netMgr.player != null ? netMgr.player.character + "|" 
					+ netMgr.player.piloting + "|"
					+ netMgr.ToString() : "" ) );
				// Removes the copy at once rather than at the end of the frame, so S keeps
				// pointing at the original.
				DestroyImmediate(this.gameObject);
			}
	}
	
	/// <summary>
	/// Destroys the whole GameObject carrying the component, not only the component; a null or
	/// already destroyed component compares equal to null and is skipped.
	/// </summary>
	public void UnloadGO(MonoBehaviour behaviour) {
		if(behaviour != null) {
			DestroyObject(behaviour.gameObject);
		}
	}
	
	/// <summary>
	/// Same as the component overload, for callers that hold the GameObject itself.
	/// </summary>
	public void UnloadGO(GameObject go) {
		if(go != null) {
			DestroyObject(go);
		}
	}
}
