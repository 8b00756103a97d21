/*
 * Keeps a running average of numerals used per round. numeralsUsed is set during the round, and
 * ResetTurn folds it into the average and starts the next round. All three counters are written to
 * and read from the save under fixed keys.
 */
using UnityEngine;

public class CalculordRating : MonoBehaviour {
    private int _calculordRating;
    private int _roundCount;
    private int _numeralsUsedThisTurn;

    public int calculordRating {
        set {
            _calculordRating = value;
        }
    }

    public int roundCount {
        set {
            _roundCount = value;
        }
    }

    public int numeralsUsed {
        set {
            _numeralsUsedThisTurn = value;
        }
    }

    public void Awake() {
        Reset();
    }
    public void Reset() {
        _calculordRating = 0;
        _roundCount = 0;
        _numeralsUsedThisTurn = 0;
    }
    public void SaveState( ES2Writer writer ) {
        writer.Write( _calculordRating, "calculordRating._calculordRating" );
        writer.Write( _roundCount, "calculordRating._roundCount" );
        writer.Write( _numeralsUsedThisTurn, "calculordRating._numeralsUsedThisTurn" );
    }
    public void RestoreState( ES2Reader reader ) {
        _calculordRating = reader.Read<int>( "calculordRating._calculordRating" );
        _roundCount = reader.Read<int>( "calculordRating._roundCount" );
        _numeralsUsedThisTurn = reader.Read<int>( "calculordRating._numeralsUsedThisTurn" );
    }
    /// <summary>
    /// Ends a round: the rating becomes the average of numerals used per round.
    /// </summary>
    public void ResetTurn() {
        // This is integer division, so each step rounds down. With rating 3 over 2 rounds and 6
        // numerals this round, (3*2+6)/3 = 4. Because the stored rating is already rounded, the
        // rounding compounds over rounds.
        _calculordRating = ( _calculordRating * _roundCount + _numeralsUsedThisTurn ) / ( _roundCount + 1 );
        _roundCount++;
        _numeralsUsedThisTurn = 0;
    }
}
