using UnityEngine;
using System.Collections;

/// <summary>
/// Moves between the menu screens: each transition shows one screen and hides the others.
/// </summary>
public class TransitionManager : MonoBehaviour {
	private static TransitionManager _thisInstance;

	public static TransitionManager S { get { return _thisInstance; } }

	// The menu screens, set in the scene.
	public MainMenuManager mainMenu;
	public DeckEditor deckEditor;
	public Store store;
	public OptionsMenu optionsMenu;
	public DebriefMgr debrief;

	public void Awake() {
		_thisInstance = this;
	}

	/// <summary>
	/// The menus open on the debrief when there is one, else on the commander choice.
	/// </summary>
	public void Start() {
		if(debrief != null) StartCoroutine(ShowOnly(debrief));
		else if(mainMenu != null) StartCoroutine(ShowOnly(mainMenu, mainMenu.commanderMenuGO));
	}

	/// <summary>
	/// Shows the one screen and hides the other menu screens; the main menu shows the given part.
	/// The main menu's own object stays active, since the transitions run as its coroutines.
	/// </summary>
	private IEnumerator ShowOnly(MonoBehaviour screen, GameObject mainMenuPart = null) {
		foreach(MonoBehaviour other in new MonoBehaviour[] { deckEditor, store, optionsMenu, debrief }) {
			if(other != null) other.gameObject.SetActive(other == screen);
		}
		if(mainMenu != null) {
			mainMenu.commanderMenuGO.SetActiveRecursively(mainMenuPart == mainMenu.commanderMenuGO);
			mainMenu.confirmMenuGO.SetActiveRecursively(mainMenuPart == mainMenu.confirmMenuGO);
		}
		yield return new WaitForSeconds(0.5f);
	}

	public IEnumerator AnimateCommanderSelectMenuToConfirmMenu() {
		LogMgr.S.Debugg("TransitionManager - AnimateCommanderSelectMenuToConfirmMenu");
		yield return StartCoroutine(ShowOnly(mainMenu, mainMenu.confirmMenuGO));
	}

	public IEnumerator AnimateConfirmMenuToCommanderSelectMenu() {
		LogMgr.S.Debugg("TransitionManager - AnimateConfirmMenuToCommanderSelectMenu");
		yield return StartCoroutine(ShowOnly(mainMenu, mainMenu.commanderMenuGO));
	}

	/// <summary>
	/// Hands the chosen deck to the battle transition, which closes the doors and loads the battle.
	/// </summary>
	public IEnumerator AnimateConfirmMenuToBattle() {
		LogMgr.S.Debugg("TransitionManager - AnimateConfirmMenuToBattle");
		yield return StartCoroutine(ShowOnly(null));
		TutorialManager.ACTIVE = false;
		The.S.battleTransitionMgr.deckNameToLoad = DeckEditor.S.currentDataTag;
	}

	public IEnumerator AnimateMainMenuToDeckEditor() {
		LogMgr.S.Debugg("TransitionManager - AnimateMainMenuToDeckEditor");
		yield return StartCoroutine(ShowOnly(deckEditor));
		deckEditor.Show();
	}

	public IEnumerator AnimateMainMenuToOptions() {
		LogMgr.S.Debugg("TransitionManager - AnimateMainMenuToOptions");
		yield return StartCoroutine(ShowOnly(optionsMenu));
		optionsMenu.Refresh();
	}

	/// <summary>
	/// The tutorial is a battle against the tutorial opponent with the tutorial deck.
	/// </summary>
	public IEnumerator AnimateMainMenuToTutorial() {
		LogMgr.S.Debugg("TransitionManager - AnimateMainMenuToTutorial");
		yield return StartCoroutine(ShowOnly(null));
		TutorialManager.ACTIVE = true;
		GameMgr.S.opposingCommander = EnemyCommander.Fancybot;
		The.S.battleTransitionMgr.deckNameToLoad = "tutorial";
	}

	public IEnumerator AnimateMainMenuToStore() {
		LogMgr.S.Debugg("TransitionManager - AnimateMainMenuToStore");
		yield return StartCoroutine(ShowOnly(store));
		store.Show();
	}

	public IEnumerator AnimateToMainMenu() {
		LogMgr.S.Debugg("TransitionManager - AnimateToMainMenu");
		// Show turns on every part of the main menu; ShowOnly then keeps the commander menu.
		mainMenu.Show();
		yield return StartCoroutine(ShowOnly(mainMenu, mainMenu.commanderMenuGO));
	}

	/// <summary>
	/// The store's main menu button: its closing tween ends here.
	/// </summary>
	public void MenuStartSequence() {
		StartCoroutine(AnimateToMainMenu());
	}

	/// <summary>
	/// The store's club button: the main menu with the club splash.
	/// </summary>
	public void FunClubStartSequence() {
		MenuStartSequence();
		MenuScreen.Instance.ConfigureSplashObject();
	}

	public void DebriefToLevelSelect() {
		LogMgr.S.Debugg("TransitionManager - DebriefToLevelSelect");
		StartCoroutine(ShowOnly(mainMenu, mainMenu.commanderMenuGO));
	}

	public void DebriefToDeckEditor() {
		LogMgr.S.Debugg("TransitionManager - DebriefToDeckEditor");
		StartCoroutine(ShowOnly(deckEditor));
	}
}
