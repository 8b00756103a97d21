/*
 * Writes timestamped comma-separated lines to a general log, and Game-level lines also to a
 * per-match log, both in the persistent data folder; each line is also echoed to the Unity
 * console. Streams open when enabled and close when disabled. The general log is emptied and
 * restarted once maxLogFileRows lines are counted, and StartMatch empties the match log.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class LogMgr : MonoBehaviour {
  private static LogMgr _thisInstance;
  public static LogMgr S { get { return _thisInstance; } }

  /// <summary>
  /// Zero or less turns rotation off.
  /// </summary>
  public int maxLogFileRows;

  public string logPath { get { return _logPath; } set { _logPath = value; } }
  public string currentGameLogPath { get { return _currentGameLogPath; } set { _currentGameLogPath = value; } }

  private StreamWriter _writer;
  private StreamWriter _currentGameWriter;
  private int _currentLineCount;
  private List<ICsv> _currentGameLogs;
  private string _logPath;
  private string _currentGameLogPath;

  public enum Level {
    Debugg,
    Game,
    Info,
    Warn,
    Error
  }

  public void Awake() {
    _thisInstance = this;
    _currentGameLogs = new List<ICsv>();
    // Set here because Unity runs Awake before OnEnable, which opens the files at these paths.
    if(string.IsNullOrEmpty(_logPath)) _logPath = Path.Combine(Application.persistentDataPath, "game.log");
    if(string.IsNullOrEmpty(_currentGameLogPath)) _currentGameLogPath = Path.Combine(Application.persistentDataPath, "match.log");
  }

  // The streams closed when disabled open again when enabled.
  public void OnEnable() {
    OpenStreams();
  }

  public void OnDisable() {
    CloseStreams();
  }

  public void OpenStreams() {
    // Rotation counts the rows already in the general log.
    _currentLineCount = File.Exists(_logPath) ? File.ReadAllLines(_logPath).Length : 0;
    // Opened for appending, so lines from earlier runs stay.
    if(!string.IsNullOrEmpty(_logPath)) _writer = new StreamWriter(_logPath, true);
    if(!string.IsNullOrEmpty(_currentGameLogPath)) _currentGameWriter = new StreamWriter(_currentGameLogPath, true);
  }

  public void CloseStreams() {
    if(_writer != null) {
      _writer.Close();
      _writer = null;
    }
    if(_currentGameWriter != null) {
      _currentGameWriter.Close();
      _currentGameWriter = null;
    }
  }

  public void Debugg(string message) {
    WriteLine(Level.Debugg, message);
  }

  public void Game(string message) {
    WriteLine(Level.Game, message);
  }

  public void Info(string message) {
    WriteLine(Level.Info, message);
  }

  public void Warn(string message) {
    WriteLine(Level.Warn, message);
  }

  public void Error(string message) {
    WriteLine(Level.Error, message);
  }

  private void WriteLine(Level level, string message) {
    // The o format is the round-trip ISO 8601 timestamp, so lines sort by time.
    string line = DateTime.Now.ToString("o") + "," + level + "," + message;
    Debug.Log(level + "," + message);
    if(level == Level.Game && _currentGameWriter != null) {
      _currentGameWriter.WriteLine(line);
      _currentGameWriter.Flush();
    }
    if(_writer == null) return;
    _writer.WriteLine(line);
    _writer.Flush();
    _currentLineCount++;
    // With a limit of 1000 and 998 lines already in the file, the second write reaches 1000 and
    // the file is emptied; the earlier lines are not kept anywhere.
    if(maxLogFileRows > 0 && _currentLineCount >= maxLogFileRows) Rotate();
  }

  private void Rotate() {
    if(_writer != null) _writer.Close();
    _writer = new StreamWriter(_logPath, false);
    _currentLineCount = 0;
  }

  public void Reload() {
    CloseStreams();
    OpenStreams();
  }

  public void StartMatch() {
    _currentGameLogs = new List<ICsv>();
    if(_currentGameWriter != null) _currentGameWriter.Close();
    _currentGameWriter = null;
    // Opened to overwrite, so each match starts with an empty match log.
    if(!string.IsNullOrEmpty(_currentGameLogPath)) _currentGameWriter = new StreamWriter(_currentGameLogPath, false);
  }
}
