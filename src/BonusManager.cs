/*
 * Scores and shows the bonus labels. ShowCalculordBonus adds the scoring table's "calculord"
 * amount to the score, doubled once if the flag is set, and displays it. Every bonus label is
 * hidden on Awake and at each turn start through the TurnManager event. The doubling flag is saved
 * and restored with the game.
 */
using UnityEngine;

public class BonusManager : MonoBehaviour {
    private bool _shouldDoubleCalculordBonus;
    public SpriteText calculordBonusText;
    public SpriteText starNerdBonusText;

    public bool doubleCalculordBonus {
        set {
            _shouldDoubleCalculordBonus = value;
        }
    }

    public void Awake() {
        HideAllBonuses();
    }
    /// <summary>
    /// The handler is added on enable and removed on disable, so the static event never calls a
    /// disabled manager.
    /// </summary>
    public void OnEnable() {
        TurnManager.TurnStartedEvent += TurnStartedEventHandler;
    }
    public void OnDisable() {
        TurnManager.TurnStartedEvent -= TurnStartedEventHandler;
    }
    public void SaveState( ES2Writer writer ) {
        writer.Write( _shouldDoubleCalculordBonus, "bonusMgr._shouldDoubleCalculordBonus" );
    }
    public void RestoreState( ES2Reader reader ) {
        _shouldDoubleCalculordBonus = reader.Read<bool>( "bonusMgr._shouldDoubleCalculordBonus" );
    }
    /// <summary>
    /// Adds the scoring table's calculord bonus to the score and shows it.
    /// </summary>
    public void ShowCalculordBonus() {
        // The float amount is truncated before doubling, so 50.7 gives 50, or 100 with doubling
        // pending.
        int bonus = (int)CsvMgr.S.scoreAmountDict["calculord"] * ( _shouldDoubleCalculordBonus ? 2 : 1 );
        // One bonus uses up the doubling.
        _shouldDoubleCalculordBonus = false;
        LogMgr.S.Debugg( "BonusManager - ShowCalculordBonus: " + bonus );
        ScoreManager.S.AddPoints( bonus );
        calculordBonusText.Text = "CALCULORD +" + bonus;
        calculordBonusText.Show();
    }
    public void HideCalculordBonus() {
        calculordBonusText.Hide( true );
    }
    public void HideStarNerdBonus() {
        starNerdBonusText.Hide( true );
    }
    public void HideAllBonuses() {
        HideCalculordBonus();
        HideStarNerdBonus();
    }
    public void TurnStartedEventHandler() {
        HideAllBonuses();
    }
}
