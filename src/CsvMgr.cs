using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the game's CSV tables and builds lookup dictionaries from them.
/// </summary>
public class CsvMgr : MonoBehaviour {
    /// <summary>
    /// Single shared instance.
    /// </summary>
    private static CsvMgr _instance;
    /// <summary>
    /// When set, CSV files are copied over persistent copies that already exist.
    /// </summary>
    private bool _overwrite;
    /// <summary>
    /// Stays false until the tables are loaded; readers must wait for it.
    /// </summary>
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
    /// <summary>
    /// Tactic name to that tactic's field name and value pairs.
    /// </summary>
    private Dictionary<string, Dictionary<string, string>> _tacticDict;
    private Dictionary<string, float> _scoreAmountDict;
    private Dictionary<EnemyCommander, CommanderInfo> _commanderDict;
    /// <summary>
    /// Dialog lines still available; UseDialog takes a quote out once it is used.
    /// </summary>
    private List<ICsv> _dialogPool;
    
    public Dictionary<string, Dictionary<string, string>> tacticDict {
        set {
        }
    }

    public Dictionary<string, float> scoreAmountDict {
        set {
        }
    }

    public Dictionary<EnemyCommander, CommanderInfo> commanderDict {
        set {
        }
    }

    public void Awake() {
    }
    /// <summary>
    /// Reloads every table, rebuilding the derived dictionaries.
    /// </summary>
    public void Reload() {
    }

    /// <summary>
    /// Copies a Resources CSV to persistent storage so it can be edited or overridden there.
    /// </summary>
    public void CopyCSV( string fromResourcePath, string toPersistentDataPath ) {
    }

    public void UseDialog( string quote ) {
    }
}
