/*
 * Builds every scene's object tree in code and registers the prefabs the scripts load. Boot resets
 * the engine, registers the prefab factories, maps each scene name to its builder method, loads
 * the title and steps one frame. Each scene builder starts with Hub and Stage, wires chosen
 * children into component fields by hand, and then calls Fill so that any public field still null
 * gets a placeholder child. Order matters throughout: Fill never overwrites a non-null field, so
 * fields set before it keep their values, and Prefabs must run before any builder that reads
 * Engine.prefabs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the scenes in code, as the engine would load them: each scene's objects and components,
/// with the public fields a scene sets. Art is blank: a field left empty gets a placeholder child
/// named after it (Fill). Prefabs that the scripts load are registered too.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Seconds per frame, passed to every Engine.Step and Engine.Run call here and in Program's
	/// wait, tap and touch commands.
	/// </summary>
	public const float frameStep = 0.05f;

	/// <summary>
	/// Registers the scenes and prefabs, loads the title and runs its first frame.
	/// </summary>
	public static void Boot() {
		Engine.Reset();
		// Prefabs run before the scene table is used because MainMenu, Battle and Debrief look up
		// Engine.prefabs by key while they build.
		Prefabs();
		// The scene table maps a level name to the builder that LoadLevel runs; the "Ending" level
		// is built by EndingScene.
		Engine.scenes["Title"] = Title;
		Engine.scenes["MainMenu"] = MainMenu;
		Engine.scenes["Battle"] = Battle;
		Engine.scenes["Debrief"] = Debrief;
		Engine.scenes["Ending"] = EndingScene;
		Engine.LoadLevel("Title");
		// One frame is stepped after the title loads, so it has already run once before the first
		// typed command is read.
		Engine.Step(frameStep);
	}

	/// <summary>
	/// The parent is set before deactivation, so an object made with active false is inactive on
	/// its own and stays so whatever its parent does.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent = null, bool active = true) {
		GameObject go = new GameObject(name);
		if(parent != null) go.transform.parent = parent.transform;
		if(!active) go.SetActive(false);
		return go;
	}

	public static T Make<T>(string name, GameObject parent = null) where T : Component {
		return Obj(name, parent).AddComponent<T>();
	}

	public static SpriteText Label(string name, GameObject parent, string text) {
		SpriteText label = Make<SpriteText>(name, parent);
		label.Text = text;
		return label;
	}

	/// <summary>
	/// Gives every public field of the component that is still empty a blank placeholder: a child
	/// named after the field holding the field's component (or several, for arrays and lists).
	/// </summary>
	public static T Fill<T>(T component, int count = 1) where T : Component {
		foreach(FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
			// Only public instance fields declared in the same assembly as The are considered, so
			// fields inherited from engine or library base classes are left alone. A field already
			// holding a value is skipped, which is why builders assign real children before
			// calling Fill.
			if(field.DeclaringType.Assembly != typeof(The).Assembly || field.GetValue(component) != null) continue;
			Type type = field.FieldType;
			// An array or List<> field whose element is a scene type gets count placeholders. With
			// Fill(debrief, 14), each such empty field gets children named "fieldName 1" through
			// "fieldName 14".
			if(type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))) {
				Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				// A collection of strings, numbers or other plain types is left null, as is any
				// field whose type is not a scene type.
				if(!IsSceneType(element)) continue;
				// An array is created at its full length and filled by index, while a list starts
				// empty and is appended to, so both end with count items.
				IList list = type.IsArray ? (IList)Array.CreateInstance(element, count) : (IList)Activator.CreateInstance(type);
				for(int i = 0; i < count; i++) {
					// MainMenu relies on these names and counts: after Fill(deckEditor, 3) it
					// reads overviewSprites[0..2], which exist when that field was empty before
					// the call.
					object item = Placeholder(field.Name + " " + (i + 1), element, component.gameObject);
					if(type.IsArray) list[i] = item; else list.Add(item);
				}
				field.SetValue(component, list);
			} else if(IsSceneType(type)) {
				field.SetValue(component, Placeholder(field.Name, type, component.gameObject));
			}
		}
		return component;
	}

	/// <summary>
	/// A field counts as scene content only if it is a GameObject or any Component subtype, such as
	/// Transform, a sprite or a game script.
	/// </summary>
	static bool IsSceneType(Type type) {
		return type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
	}

	static object Placeholder(string name, Type type, GameObject parent) {
		GameObject go = Obj(name, parent);
		// A GameObject field gets the new child itself, and a Transform field gets that child's
		// transform, because every GameObject already carries one.
		if(type == typeof(GameObject)) return go;
		if(type == typeof(Transform)) return go.transform;
		Component c = go.AddComponent(type);
		// A placeholder that is itself one of the game's components is filled in turn, so nested
		// fields get placeholders as well, each parented under the placeholder that owns it.
		if(c.GetType().Assembly == typeof(The).Assembly) Fill(c);
		return c;
	}

	/// <summary>
	/// The prefabs that the scripts load by path or hold in their fields.
	/// </summary>
	static void Prefabs() {
		// The numeral prefab gets explicit children first; overloadSprite is read after Fill, so
		// it either was already set or is the placeholder Fill just made.
		Engine.MakePrefab("Numerals/sprt_numeral", go => {
			go.AddComponent<tk2dSprite>();
			go.AddComponent<NumeralButton>();
			Make<tk2dSprite>("sprite", go);
			Make<tk2dTextMesh>("number_label", go);
			Obj("label", go, false);
			// Multi_Label carries both a sprite and an animator on the same child.
			Make<tk2dSprite>("Multi_Label", go).gameObject.AddComponent<tk2dSpriteAnimator>();
			Fill(go.GetComponent<NumeralButton>());
			go.GetComponent<NumeralButton>().overloadSprite.SetSprite("numeral_overload");
		});
		// The closed card prefab is the same shell that CombatCardParts builds for the expanded
		// card in Battle.
		Engine.MakePrefab("CombatCardClosed", go => CombatCardParts(go));
		Engine.MakePrefab("AbilityCard", go => {
			CombatCardAbility ability = go.AddComponent<CombatCardAbility>();
			// abilityText is set before Fill, so it stays the "text" child rather than becoming a
			// placeholder.
			ability.abilityText = Make<SpriteText>("text", go);
			Fill(ability);
		});
		Engine.MakePrefab("UnlockBox", go => go.AddComponent<PackedSprite>().SetSprite("unlock_box"));
		Engine.MakePrefab("Zone", go => {
			Fill(go.AddComponent<Zone>());
			// Border is added after Fill; Fill looks only at fields, so this child is not affected
			// by it.
			Make<tk2dSlicedSprite>("Border", go);
		});
		Engine.MakePrefab("TroopSprite", go => Fill(go.AddComponent<TroopSprite>()));
		Engine.MakePrefab("TubeSeal", go => go.AddComponent<PackedSprite>().SetSprite("tube_seal"));
		Engine.MakePrefab("NumeralListItem", go => Fill(go.AddComponent<NumeralCardListItem>()));
		Engine.MakePrefab("NumeralCard", go => go.AddComponent<PackedSprite>());
		// A combat card list item holds both the list container component and the item script on
		// the same object.
		Engine.MakePrefab("CombatCardListItem", go => { go.AddComponent<UIListItemContainer>(); Fill(go.AddComponent<CombatCardListItem>()); });
	}

	/// <summary>
	/// A card shell: its button sprite takes the touches, its face parts are placeholders.
	/// </summary>
	public static CombatCard CombatCardParts(GameObject go) {
		go.AddComponent<PackedSprite>();
		go.AddComponent<tk2dAnimatedSprite>();
		// The tk2dUIItem on the card object is what Program's touch command clicks.
		go.AddComponent<tk2dUIItem>();
		CombatCard card = go.AddComponent<CombatCard>();
		card.cardBackSprite = Make<PackedSprite>("CardBack", go);
		card.portraitSprite = Make<PackedSprite>("Portrait", go);
		// Fill does not handle dictionaries, so the deal animator is set here by hand:
		// DealAnimator under DealCase, and both objects get a tk2dSprite.
		card.animators = new Dictionary<string, tk2dSpriteAnimator> { { "deal", Make<tk2dSpriteAnimator>("DealAnimator", Obj("DealCase", go)) } };
		card.animators["deal"].gameObject.AddComponent<tk2dSprite>();
		card.animators["deal"].transform.parent.gameObject.AddComponent<tk2dSprite>();
		// Fill runs last, so cardBackSprite, portraitSprite and animators keep the children made
		// above.
		Fill(card);
		return card;
	}

	/// <summary>
	/// The persistent hub with its managers; every scene holds one, and only the first survives.
	/// </summary>
	static The Hub() {
		GameObject go = Obj("The");
		The the = go.AddComponent<The>();
		go.AddComponent<NetMgr>();
		the.logMgr = go.AddComponent<LogMgr>();
		// The log manager's row limit is set right after it is added, before any other manager is
		// created.
		the.logMgr.maxLogFileRows = 500;
		the.persistenceMgr = go.AddComponent<PersistenceMgr>();
		the.csvMgr = go.AddComponent<CsvMgr>();
		the.gameMgr = go.AddComponent<GameMgr>();
		// Of the managers added here, only the sound manager is passed through Fill.
		the.soundMgr = Fill(go.AddComponent<SoundMgr>());
		the.deckMgr = go.AddComponent<DeckManager>();
		the.medalMgr = go.AddComponent<MedalMgr>();
		the.xpMgr = go.AddComponent<XPManager>();
		the.speechMgr = go.AddComponent<SpeechManager>();
		the.battleTransitionMgr = go.AddComponent<BattleTransitionManager>();
		// The versus panel, land and starfield become children of the hub, so they are kept
		// wherever the hub is.
		BattleTransitionParts(go);
		// Every public field of The typed Pooler gets its own child named after the field, so a
		// new Pooler field on The needs no change here.
		foreach(FieldInfo field in typeof(The).GetFields()) {
			if(field.FieldType != typeof(Pooler)) continue;
			field.SetValue(the, Make<Pooler>(field.Name, go));
		}
		return the;
	}

	/// <summary>
	/// Camera, background and the menu transitions that every screen uses.
	/// </summary>
	static GameObject Stage() {
		// The TransitionManager lives on the camera; MainMenu and Debrief find it with
		// FindObjectOfType to wire in their screens.
		GameObject cameraGO = Obj("Main Camera");
		Camera camera = cameraGO.AddComponent<Camera>();
		cameraGO.AddComponent<DisplayManager>().mainCamera = camera;
		cameraGO.AddComponent<TransitionManager>();
		Make<Animation>("CardScroller", cameraGO);
		GameObject bg = Obj("Background");
		bg.AddComponent<Animation>();
		bg.AddComponent<BGManager>();
		bg.AddComponent<MenuScreen>();
		// Both transition sprites sit at the root, and the front one is raised slightly on y above
		// the back one.
		Make<PackedSprite>("TransitionBack", null);
		Make<PackedSprite>("TransitionFront", null).transform.localPosition = new Vector3(0, 0.2f, 0);
		return cameraGO;
	}

	static void Title() {
		Hub();
		Stage();
		Make<FacebookMgr>("Facebook");
		// Bootstrap is filled before its Reload label is added, and the Continue, Victory and Quit
		// labels under it are named so the tap and touch commands can find them.
		GameObject reload = Label("Reload", Fill(Make<Bootstrap>("Bootstrap")).gameObject, "RESUME THE SAVED BATTLE?").gameObject;
		foreach(string button in new[] { "Continue", "Victory", "Quit" }) Label(button, reload, button.ToUpper());
		GameObject menus = Obj("Menus");
		// This Store belongs to the title's Menus and gets three placeholders per empty collection
		// field; it is a different object from the full store that MainMenu builds.
		Fill(menus.AddComponent<Store>(), 3);
		GameObject titleGO = Obj("Title", menus);
		TitleTransition title = titleGO.AddComponent<TitleTransition>();
		// The ten number buttons are set here, so Fill leaves the array as it is.
		title.numbersButtons = new BTButton[10];
		GameObject numbers = Obj("Numbers", titleGO);
		for(int i = 0; i < 10; i++) title.numbersButtons[i] = Make<BTButton>("Number " + i, numbers);
		title.storySprite = Make<PackedSprite>("Story", titleGO);
		title.storySprite.SetSprite("story_sheet_0001");
		title.tapGO = Label("Tap", titleGO, "TAP TO START").gameObject;
		// Tap stays inactive, so Program's Find and screen skip "TAP TO START" until something
		// activates it.
		title.tapGO.SetActive(false);
		title.subtitleGO = Label("Subtitle", titleGO, "A MATH WAR").gameObject;
		Fill(title);
		Fill(titleGO.AddComponent<HudHoverGlow>());
		Make<PackedSprite>("Logo", titleGO).SetSprite("logo");
		Make<BGSprite>("BG", titleGO).gameObject.AddComponent<PackedSprite>().SetSprite("story_sheet_bg_0001");
	}

	static void MainMenu() {
		Hub();
		Stage();
		GameObject menus = Obj("Menus");
		MainMenuManager mainMenu = Make<MainMenuManager>("MainMenu", menus);
		mainMenu.unlockBoxPrefab = (GameObject)Engine.prefabs["UnlockBox"];
		mainMenu.commanderMenuGO = Obj("CommanderMenu", mainMenu.gameObject);
		// Each commander label is named after its commander, so a command can address it by that
		// name.
		foreach(string commander in new[] { "Fancybot", "CplKrak", "Cytosinor", "SgtBlok", "Cosblast", "Uracillon", "HateBit" }) {
			Label(commander, mainMenu.commanderMenuGO, commander);
		}
		mainMenu.medalsGO = Obj("Medals", mainMenu.commanderMenuGO);
		mainMenu.playerXPLabel = Make<SpriteText>("PlayerXP", mainMenu.commanderMenuGO);
		mainMenu.protipLabel = Make<SpriteText>("Protip", mainMenu.commanderMenuGO);
		mainMenu.confirmMenuGO = Obj("ConfirmMenu", mainMenu.gameObject);
		mainMenu.enemyAvatarConfirmSprite = Make<PackedSprite>("EnemyAvatar", mainMenu.confirmMenuGO);
		mainMenu.enemyNameConfirmSprite = Make<PackedSprite>("EnemyName", mainMenu.confirmMenuGO);
		foreach(string deck in new[] { "Deck1", "Deck2", "Deck3" }) Label(deck, mainMenu.confirmMenuGO, deck.ToUpper());
		Fill(mainMenu);
		Fill(Make<TutorialManager>("Tutorial", menus));
		DeckEditor deckEditor = Make<DeckEditor>("DeckEditor", menus);
		deckEditor.numeralListItemPrefab = (GameObject)Engine.prefabs["NumeralListItem"];
		deckEditor.numeralCardPrefab = (GameObject)Engine.prefabs["NumeralCard"];
		DeckEditorParts(deckEditor);
		// The count of three matches the three deck slots whose overview sprites are set on the
		// next line.
		Fill(deckEditor, 3);
		for(int i = 0; i < 3; i++) deckEditor.overviewSprites[i].SetSprite("deck_editor_overview_" + (i + 1));
		// This is the TransitionManager that Stage put on Main Camera just above.
		TransitionManager transitions = TransitionManager.FindObjectOfType<TransitionManager>();
		transitions.mainMenu = mainMenu;
		transitions.deckEditor = deckEditor;
		transitions.store = StoreScreen(menus);
		transitions.optionsMenu = Options(menus);
		Fill(Make<Ending>("Ending"));
	}

	static void Battle() {
		Hub();
		Stage();
		Obj("SystemStatus");
		GameObject turret = Obj("esg_enemy_turret");
		Obj("pnl_esg_enemy_turret", turret);
		Obj("Emitter", turret);
		GameObject battleGO = Obj("Battle");
		BattleMgr battle = battleGO.AddComponent<BattleMgr>();

		battle.battlefield = Make<Battlefield>("Battlefield", battleGO);
		battle.battlefield.zonePrefab = (GameObject)Engine.prefabs["Zone"];
		battle.battlefield.troopSpriteGO = (GameObject)Engine.prefabs["TroopSprite"];
		battle.battlefield.tubeSealPrefab = (GameObject)Engine.prefabs["TubeSeal"];
		Fill(battle.battlefield);

		battle.calculator = Make<Calculator>("Calculator", battleGO);
		battle.calculator._numberSpaceGO = Obj("NumberSpace", battle.calculator.gameObject);
		// The operand label starts empty, and the screen listing leaves out empty texts.
		Label("Operand 1", battle.calculator._numberSpaceGO, "");
		for(int i = 1; i <= 9; i++) Make<tk2dSprite>("Card " + i, battle.calculator._numberSpaceGO);
		battle.calculator._equationContainerGO = Obj("Equation", battle.calculator.gameObject);
		Label("Add sign", battle.calculator._equationContainerGO, "+");
		Label("Subtract sign", battle.calculator._equationContainerGO, "-");
		Label("Multiply sign", battle.calculator._equationContainerGO, "x");
		// The operator toggles are named Add, Subtract and Multiply, matching the sign labels
		// above.
		foreach(string operation in new[] { "Add", "Subtract", "Multiply" }) Make<UIStateToggleBtn>(operation, battle.calculator.gameObject);
		battle.calculator.selectedCalculatorMarkHumian = Make<tk2dSpriteAnimator>("SelectedMark", battle.calculator.gameObject).gameObject;
		Fill(battle.calculator);

		battle.cardHand = Make<CardHand>("CardHand", battleGO);
		battle.cardHand.team = Team.Human;
		battle.cardHand._cardHandGO = Obj("CardCase", battle.cardHand.gameObject);
		Make<tk2dSprite>("sprt_card_hand_alpha", battle.cardHand._cardHandGO);
		Make<tk2dSprite>("sprt_card_hand_bravo", battle.cardHand._cardHandGO);
		battle.CardHandGO = battle.cardHand.gameObject;
		battle.cardHandYellow = Make<CardHandYellow>("CardHandYellow", battleGO);
		battle.cardHandYellow.team = Team.Enemy;
		// One yellow card is made per CardSlot value below Length, and each is named after its
		// slot.
		for(int i = 0; i < (int)CardHandYellow.CardSlot.Length; i++) Fill(Make<CombatCardYellow>(((CardHandYellow.CardSlot)i).ToString(), battle.cardHandYellow.gameObject));

		battle.CommanderBlue = Fill(Make<Commander>("CommanderBlue", battleGO));
		battle.CommanderBlue.team = Team.Human;
		battle.CommanderYellow = Fill(Make<Commander>("CommanderYellow", battleGO));
		battle.CommanderYellow.team = Team.Enemy;
		foreach(Commander commander in new[] { battle.CommanderBlue, battle.CommanderYellow }) {
			Obj("HpTextOutline", commander.gameObject);
			Obj("HpTextOutline2", commander.gameObject);
		}

		battle.deploymentMgr = Make<DeploymentManager>("Deployment", battleGO);
		battle.deploymentMgr.laneButtonsParent = Obj("LaneButtons", battle.deploymentMgr.gameObject);
		battle.deploymentMgr.laneButtonA = Make<LaneButton>("LaneButtonHallway", battle.deploymentMgr.laneButtonsParent);
		battle.deploymentMgr.laneButtonA.laneID = LaneID.Hallway;
		battle.deploymentMgr.laneButtonB = Make<LaneButton>("LaneButtonTube", battle.deploymentMgr.laneButtonsParent);
		battle.deploymentMgr.laneButtonB.laneID = LaneID.Tube;
		// The expanded card's component sits on ExpandedCard, while its card shell lives on the
		// Card child beneath it.
		GameObject expanded = Obj("ExpandedCard");
		CombatCardParts(Obj("Card", expanded));
		battle.deploymentMgr.expandedCard = Fill(expanded.AddComponent<CombatCardExpanded>());
		Fill(battle.deploymentMgr);

		battle.scoreMgr = Make<ScoreManager>("Score", battleGO);
		Obj("ScoreBox", battle.scoreMgr.gameObject);
		Fill(battle.scoreMgr);
		battle.bonusMgr = Fill(Make<BonusManager>("Bonus", battleGO));
		battle.calculordRatingMgr = Fill(Make<CalculordRating>("CalculordRating", battleGO));
		battle.cardPileMgr = Fill(Make<CardPileManager>("CardPiles", battleGO));
		battle.dashboard = Fill(Make<Dashboard>("Dashboard", battleGO));
		// Fill has already run, so these buttons are added only as children with their texts;
		// Program's tap refuses an object whose buttons are all untouchable.
		Make<BTButton>("Fight", battle.dashboard.gameObject).Text = "FIGHT";
		Make<BTButton>("Options", battle.dashboard.gameObject).Text = "OPTIONS";
		battle.laneSploder = Fill(Make<LaneSploder>("LaneSploder", battleGO));
		battle.AI = Fill(Make<PlayerAI>("AI", battleGO));
		battle.turnMgr = Make<TurnManager>("Turns", battleGO);
		battle.tutorialMgr = Make<TutorialManager>("Tutorial", battleGO);
		battle.tutorialMgr.gunnyAI = battle.AI;
		// The arrows start inactive and are stored through reflection into TutorialManager fields
		// of the same name, so the field names must match these strings exactly.
		foreach(string arrow in new[] { "arrowStraight", "arrow45" }) {
			GameObject arrowGO = Obj(arrow, battle.tutorialMgr.gameObject, false);
			arrowGO.AddComponent<PackedSprite>().SetSprite(arrow);
			typeof(TutorialManager).GetField(arrow).SetValue(battle.tutorialMgr, arrowGO);
		}
		Fill(battle.tutorialMgr);
		battle.tactics = Make<Tactics>("Tactics", battleGO);
		// Each runner object goes into the Tactics field named with a "Prefab" suffix, for example
		// guerrillaStrikePrefab.
		foreach(string runner in new[] { "guerrillaStrike", "strafingRun", "medicDispatch" }) typeof(Tactics).GetField(runner + "Prefab").SetValue(battle.tactics, TacticRunner(runner, battle.tactics.gameObject));
		Fill(battle.tactics);
		battle.yellowBubbleGO = Obj("YellowBubble", battleGO, false);
		battle.yellowSpriteText = Make<SpriteText>("YellowSpeech", battle.yellowBubbleGO);
		Fill(battle);

		Fill(Make<Overlay>("Overlay")).gameObject.AddComponent<BTButton>();
		Make<TapToContinue>("TapToContinue").gameObject.AddComponent<TouchableSpriteAnimation>();
		// The marker is parented under the TapToContinue object created on the line above.
		Make<tk2dSpriteAnimator>("Mark", GameObject.Find("TapToContinue"));
		// With a null parent, the battle's options menu sits at the root.
		Options(null);
		Fill(Make<Ending>("Ending"));
	}

	/// <summary>
	/// The main menu with the debrief shown over it: its loot and level-up texts, a slot per medal.
	/// </summary>
	static void Debrief() {
		// The debrief is the main menu scene plus one root object, so the Hub, Stage and
		// TransitionManager all come from MainMenu.
		MainMenu();
		DebriefMgr debrief = Make<DebriefMgr>("Debrief");
		debrief.numberCardPrefab = (GameObject)Engine.prefabs["NumeralCard"];
		debrief.lootGO = Label("Loot", debrief.gameObject, "").gameObject;
		debrief.levelUpGO = Obj("LevelUp", debrief.gameObject);
		debrief.levelUpNewLevelText = Make<SpriteText>("NewLevel", debrief.levelUpGO);
		debrief.levelUpLootText = Make<SpriteText>("LevelUpLoot", debrief.levelUpGO);
		Label("Buttons", debrief.gameObject, "LEVEL SELECT  DECK EDITOR  FUN CLUB");
		Fill(debrief, 14);
		// The debrief is handed to the TransitionManager only after it has been filled.
		TransitionManager.FindObjectOfType<TransitionManager>().debrief = debrief;
	}

	static void EndingScene() {
		Hub();
		Stage();
		Fill(Make<Ending>("Ending"));
	}

	/// <summary>
	/// The store: a row per pack with its owned mark (hidden), the buttons, and the hidden preview
	/// panel (three card places) and popup (label, spinner).
	/// </summary>
	static Store StoreScreen(GameObject menus) {
		Store store = Make<Store>("Store", menus);
		store.gameObject.AddComponent<TouchableSprite>();
		Label("Title", store.gameObject, "STORE");
		// Each pair is the child's name and the text it shows; the FunClub row gets no pack
		// suffix.
		foreach(string[] pack in new[] { new[] { "Traxx", "TRAXX" }, new[] { "Andoroid", "ANDOROID" }, new[] { "Blob", "BLOB" }, new[] { "Capt", "LONGBOW" }, new[] { "Panzer", "DEFENSOR" }, new[] { "FunClub", "FUN CLUB" } }) {
			PackedSprite owned = Make<PackedSprite>("Owned", Label(pack[0], store.gameObject, pack[1] + (pack[0] == "FunClub" ? "" : " PACK  PREVIEW  BUY")).gameObject);
			owned.SetSprite("owned");
			owned.Hide();
			// The owned mark goes into the Store field built from the pack name, for example
			// ownedTraxxSprite.
			typeof(Store).GetField("owned" + pack[0] + "Sprite").SetValue(store, owned);
		}
		Label("Buttons", store.gameObject, "RESTORE PURCHASES  MAIN MENU  FUN CLUB");
		// The preview and popup panels start inactive, so they stay hidden, and out of the command
		// lookups, until something activates them.
		store.previewPanelGO = Obj("Preview", store.gameObject, false);
		Label("PreviewButtons", store.previewPanelGO, "BUY  CLOSE");
		store.previewCardPlaceholderGOs = new List<GameObject>();
		for(int i = 1; i <= 3; i++) store.previewCardPlaceholderGOs.Add(Obj("Card " + i, store.previewPanelGO));
		store.popupPanelGO = Obj("Popup", store.gameObject, false);
		store.popupLabel = Label("PopupLabel", store.popupPanelGO, "");
		store.spinner = Make<Spinner>("Spinner", store.popupPanelGO);
		store.spinner.gameObject.AddComponent<PackedSprite>().SetSprite("spinner");
		Label("PopupButtons", store.popupPanelGO, "OK  CANCEL");
		// Fill runs last, so the panels, labels and spinner set above are kept.
		return Fill(store);
	}

	/// <summary>
	/// What the battle transition shows on the hub while the battle loads: the versus panel, the
	/// land and the starfield; and the ad callbacks.
	/// </summary>
	static void BattleTransitionParts(GameObject hub) {
		hub.AddComponent<ChartBoostMgr>();
		VersusPanel versus = Make<VersusPanel>("VersusPanel", hub);
		versus.enemyAvatarSprite = Make<PackedSprite>("EnemyAvatar", versus.gameObject);
		versus.enemyNameLabel = Make<SpriteText>("EnemyName", versus.gameObject);
		Label("Versus", versus.gameObject, "VS");
		PackedSprite land = Make<PackedSprite>("Land", hub);
		land.SetSprite("land");
		land.transform.localPosition = new Vector3(0, -300, 0);
		Make<PackedSprite>("Starfield", hub).SetSprite("starfield");
	}

	/// <summary>
	/// The options screen: its button sets and dialogs carry their texts, the turbo flame its sprite.
	/// </summary>
	static OptionsMenu Options(GameObject parent) {
		// Fill runs first, so the wrappers, dialogs and flame labelled below exist as placeholders
		// unless they were already set.
		OptionsMenu options = Fill(Make<OptionsMenu>("OptionsMenu", parent));
		options.TurboFlame.SetSprite("turbo_flame");
		Label("Buttons", options.ButtonWrapperBattle, "RESTART  QUIT");
		options.DevBackgroundButton.Text = "DEBUG: TURBO  VICTORY NOW  FILL LIBRARY  EMPTY LIBRARY";
		Label("Buttons", options.ButtonWrapperOther, "CREDITS  RATE  FEEDBACK");
		Label("Question", options.FillLibraryDialogGO, "FILL THE LIBRARY?");
		Label("Question", options.NukeLibraryDialogGO, "EMPTY THE LIBRARY?");
		Label("Question", options.quitMenuGO, "QUIT?");
		Label("Question", options.restartMenuGO, "RESTART?");
		Label("Question", options.rateMenuGO, "RATE THIS GAME?");
		return options;
	}

	// The deck editor's lists, sort indicators and popups, named for the typed commands.
	static void DeckEditorParts(DeckEditor deckEditor) {
		// This runs before MainMenu's Fill(deckEditor, 3), so the lists and popups made here are
		// kept.
		GameObject go = deckEditor.gameObject;
		deckEditor.combatCardListsContainerGO = Obj("CardLists", go);
		deckEditor.combatCardLibraryScrollList = Make<UIScrollList>("Library", deckEditor.combatCardListsContainerGO);
		deckEditor.combatCardDeckScrollList = Make<UIScrollList>("Deck", deckEditor.combatCardListsContainerGO);
		deckEditor.numberEditorContainer = Obj("NumberEditor", go);
		deckEditor.numeralLibraryScrollList = Make<UIScrollList>("NumeralLibrary", deckEditor.numberEditorContainer);
		deckEditor.numeralDeckScrollList = Make<UIScrollList>("NumeralDeck", deckEditor.numberEditorContainer);
		deckEditor.sortIndicatorDutyGO = Label("SortDuty", go, "SORT: DUTY").gameObject;
		deckEditor.sortIndicatorTypeGO = Label("SortType", go, "SORT: TYPE").gameObject;
		deckEditor.sortIndicatorAlphaGO = Label("SortAlpha", go, "SORT: A-Z").gameObject;
		deckEditor.sortIndicatorCostGO = Label("SortCost", go, "SORT: COST").gameObject;
		deckEditor.saveDeckPopupContainer = Label("SavePopup", go, "SAVE THIS DECK?").gameObject;
		deckEditor.loadDeckPopupContainer = Label("LoadPopup", go, "LOAD DECK 1, 2 OR 3?").gameObject;
		deckEditor.loadChosenDeckPopupContainer = Obj("LoadChosenPopup", go);
		deckEditor.loadChosenDeckLabel = Make<SpriteText>("Label", deckEditor.loadChosenDeckPopupContainer);
	}

	/// <summary>
	/// A tactic's runner: its sprite crosses a lane, shown while it runs.
	/// </summary>
	static GameObject TacticRunner(string name, GameObject parent) {
		LaneRunner runner = Make<LaneRunner>(name, parent);
		runner.endX = 600;
		runner.animLength = 1;
		// The runner's sprite child uses the tactic's name as its sprite name, and the runner
		// object itself, not a separate prefab, is what goes into the Tactics field.
		PackedSprite sprite = Make<PackedSprite>("Sprite", runner.gameObject);
		sprite.SetSprite(name);
		runner.spriteGO = sprite.gameObject;
		return runner.gameObject;
	}
}
