/*
 * Loads the game's data tables at Awake. Each CSV is copied from Resources to persistent storage
 * on first use, then parsed with the LumenWorks CsvReader into row objects whose public fields are
 * filled by header name. Reload then builds the lookups the rest of the game reads: tactic texts
 * by card name, score amounts by event, commander stats by EnemyCommander, XP levels in row order,
 * and Card objects by name. The tactic dictionary must exist before the cards are built, because
 * each card takes its tactic texts from it. isReady is false while a reload runs and true once
 * every lookup is built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LumenWorks.Framework.IO.Csv;

public class CsvMgr : MonoBehaviour {
    public static CsvMgr S { get { return _instance; } }

    private static CsvMgr _instance;
    /// <summary>
    /// Nothing in this class sets this, so it stays false and CopyCSV keeps any persistent copy
    /// that already exists.
    /// </summary>
    private bool _overwrite;
    private bool _isReady;
    private List<ICsv> _cards;
    private List<ICsv> _abilities;
    private List<ICsv> _dialog;
    private List<ICsv> _decks;
    private List<ICsv> _tactics;
    private List<ICsv> _commanders;
    private List<ICsv> _levels;
    private List<ICsv> _scoring;
    private List<ICsv> _numbers;
    private Dictionary<string, Dictionary<string, string>> _tacticDict;
    private Dictionary<string, float> _scoreAmountDict;
    private Dictionary<EnemyCommander, CommanderInfo> _commanderDict;
    /// <summary>
    /// A working copy of the dialog rows. UseDialog removes lines from it, and Reload rebuilds it
    /// from the full table.
    /// </summary>
    private List<ICsv> _dialogPool;
    private Dictionary<string, Card> _cardLookup;
    private List<XPLevel> _xpLevels;

    public bool isReady { get { return _isReady; } }
    public List<ICsv> dialogPool { get { return _dialogPool; } }
    public List<ICsv> decks { get { return _decks; } }
    public List<ICsv> numbers { get { return _numbers; } }
    /// <summary>
    /// Every card of the card sheet by name, built from its rows.
    /// </summary>
    public Dictionary<string, Card> cardLookup { get { return _cardLookup; } }
    public List<XPLevel> xpLevels { get { return _xpLevels; } }
    
    public Dictionary<string, Dictionary<string, string>> tacticDict {
        get { return _tacticDict; }
        set {
            _tacticDict = value;
        }
    }

    public Dictionary<string, float> scoreAmountDict {
        get { return _scoreAmountDict; }
        set {
            _scoreAmountDict = value;
        }
    }

    public Dictionary<EnemyCommander, CommanderInfo> commanderDict {
        get { return _commanderDict; }
        set {
            _commanderDict = value;
        }
    }

    public void Awake() {
        _instance = this;
        Reload();
    }
    public void Reload() {
        _isReady = false;
        _cards = _load<CsvCard>("cards");
        _abilities = _load<CsvAbility>("abilities");
        _dialog = _load<CsvDialog>("dialog");
        _decks = _load<CsvDeck>("decks");
        _tactics = _load<CsvTactic>("tactics");
        _commanders = _load<CsvCommander>("commanders");
        _levels = _load<CsvLevel>("levels");
        _scoring = _load<CsvScoring>("scoring");
        _numbers = _load<CsvNumber>("numbers");
        // A separate list, so removing lines from the pool leaves _dialog whole.
        _dialogPool = new List<ICsv>(_dialog);

        _tacticDict = new Dictionary<string, Dictionary<string, string>>();
        foreach(CsvTactic row in _tactics) {
            // Rows are keyed by name, so a later row with the same name replaces an earlier one.
            _tacticDict[row.name] = new Dictionary<string, string> { { "small_card", row.small_card }, { "big_card", row.big_card } };
        }
        _scoreAmountDict = new Dictionary<string, float>();
        // InvariantCulture keeps "." as the decimal point whatever the device's locale, so "1.5"
        // always parses as 1.5.
        foreach(CsvScoring row in _scoring) _scoreAmountDict[row.event_name] = float.Parse(row.amount, System.Globalization.CultureInfo.InvariantCulture);
        _commanderDict = new Dictionary<EnemyCommander, CommanderInfo>();
        foreach(CsvCommander row in _commanders) {
            CommanderInfo info = new CommanderInfo();
            info.name = row.name;
            // The commander's name, with spaces and dots removed, must name an EnemyCommander
            // member; "X. Y" is looked up as "XY". If no member matches, Enum.Parse throws and
            // Reload stops with isReady still false.
            info.enemyCommander = (EnemyCommander)Enum.Parse(typeof(EnemyCommander), row.name.Replace(" ", "").Replace(".", ""));
            info.level = int.Parse(row.level);
            info.hp = int.Parse(row.hp);
            info.handSize = int.Parse(row.hand_size);
            // Columns meta_t1 to meta_t9 go into indexes 0 to 8.
            info.meta = new int[] { int.Parse(row.meta_t1), int.Parse(row.meta_t2), int.Parse(row.meta_t3), int.Parse(row.meta_t4), int.Parse(row.meta_t5), int.Parse(row.meta_t6), int.Parse(row.meta_t7), int.Parse(row.meta_t8), int.Parse(row.meta_t9) };
            _commanderDict[info.enemyCommander] = info;
        }
        _xpLevels = new List<XPLevel>();
        foreach(CsvLevel row in _levels) {
            XPLevel level = new XPLevel();
            level.level = int.Parse(row.level);
            level.xp = int.Parse(row.xp);
            level.levelUpFlavorText = row.flavor_text;
            level.startingHealth = int.Parse(row.base_health);
            level.maxCalcSize = int.Parse(row.calculator_numerals);
            level.maxCalcSizeCalculord = int.Parse(row.calculord_numerals);
            level.maxCardsInHand = int.Parse(row.hand_cards);
            // The columns must be listed in EnemyCommander's value order 0 to 6, because the loop
            // casts each index to the enum.
            string[] multipliers = { row.mult_FANCYBOT, row.mult_CPL_KRAK, row.mult_CYTOSINOR, row.mult_SGT_BLOK, row.mult_COSBLAST, row.mult_URACILLON, row.mult_HATE_BIT };
            level.multiplier = new Dictionary<EnemyCommander, float>();
            for(int i = 0; i < multipliers.Length; i++) level.multiplier[(EnemyCommander)i] = float.Parse(multipliers[i], System.Globalization.CultureInfo.InvariantCulture);
            _xpLevels.Add(level);
        }
        _cardLookup = new Dictionary<string, Card>();
        foreach(CsvCard row in _cards) _cardLookup[row.name] = _makeCard(row);
        // This is reached only when every table has parsed; any throw above leaves isReady false.
        _isReady = true;
    }

    public void CopyCSV( string fromResourcePath, string toPersistentDataPath ) {
        // An existing copy wins unless _overwrite is set. If the resource is missing, nothing is
        // written, and the StreamReader in _load then fails when the file is also absent.
        if(File.Exists(toPersistentDataPath) && !_overwrite) return;
        TextAsset asset = Resources.Load(fromResourcePath) as TextAsset;
        if(asset != null) File.WriteAllText(toPersistentDataPath, asset.text);
    }

    public void UseDialog( string quote ) {
        // Removes every pool row with exactly this quote, so that line is not offered again until
        // Reload.
        _dialogPool.RemoveAll(row => ((CsvDialog)row).quote == quote);
    }

    /// <summary>
    /// Reads a table from its persistent copy, made from Resources on first use, into rows whose
    /// fields are named by the header.
    /// </summary>
    private List<ICsv> _load<T>(string tableName) where T : Csv, new() {
        string path = Path.Combine(Application.persistentDataPath, tableName + ".csv");
        CopyCSV(tableName, path);
        List<ICsv> rows = new List<ICsv>();
        // The true argument makes CsvReader treat the first record as the header row.
        using(CsvReader reader = new CsvReader(new StreamReader(path), true)) {
            string[] headers = reader.GetFieldHeaders();
            while(reader.ReadNextRecord()) {
                T row = new T();
                for(int i = 0; i < headers.Length; i++) {
                    // A header with no matching public field is skipped, and a field with no
                    // matching header keeps its initial value.
                    System.Reflection.FieldInfo field = typeof(T).GetField(headers[i]);
                    // Values are set as strings, so every matched field must be a string.
                    if(field != null) field.SetValue(row, reader[i]);
                }
                rows.Add(row);
            }
        }
        LogMgr.S.Debugg("CsvMgr - Reload: " + tableName + " " + rows.Count + " rows");
        return rows;
    }

    private Card _makeCard(CsvCard row) {
        Card card = new Card();
        card.code = row.code;
        card.owner = row.owner;
        card.cardName = row.name;
        card.cardDisplayName = row.name;
        card.role = (CardRole)Enum.Parse(typeof(CardRole), row.role);
        card.troopType = (Troop.Type)Enum.Parse(typeof(Troop.Type), row.type);
        card.tacticTargetType = (TacticTargetType)Enum.Parse(typeof(TacticTargetType), row.tactic_targets);
        card.attackPoints = int.Parse(row.ap);
        card.healthPoints = int.Parse(row.hp);
        card.maxHealthPoints = card.healthPoints;
        card.cost = int.Parse(row.cost);
        card.metaCost = int.Parse(row.meta_cost);
        card.troopSize = int.Parse(row.size);
        card.rarity = (CardRarity)Enum.Parse(typeof(CardRarity), row.rarity);
        card.handPriority = (AI.HandPriority)Enum.Parse(typeof(AI.HandPriority), row.hand_priority);
        card.lanePriorities = new List<Dictionary<AI.LanePriority, string>>();
        // The entries have the form "L:P|M:Q". Empty entries from a doubled or trailing '|' are
        // dropped, and each remaining entry needs a ':' because parts[1] is read.
        foreach(string entry in row.lane_priorities.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)) {
            string[] parts = entry.Split(':');
            card.lanePriorities.Add(new Dictionary<AI.LanePriority, string> { { AI.LanePriority.LANE, parts[0] }, { AI.LanePriority.PRIORITY, parts[1] } });
        }
        if(_tacticDict.ContainsKey(row.name)) {
            card.tacticTextSmall = _tacticDict[row.name]["small_card"];
            card.tacticTextBig = _tacticDict[row.name]["big_card"];
        }
        card.abilityValues = new Dictionary<string, int>();
        // An empty parameter is passed as -1.
        if(row.ability1 != "") card.AddAbility(row.ability1, row.ability1param == "" ? -1 : int.Parse(row.ability1param));
        if(row.ability2 != "") card.AddAbility(row.ability2, row.ability2param == "" ? -1 : int.Parse(row.ability2param));
        return card;
    }
}
