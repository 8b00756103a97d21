using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start program does, from an empty save folder of the test's own.
/// </summary>
public static class TestGame {
	public static string saveDir;

	public static void Boot(bool emptySave = true) {
		Config.debugModeUnlocked = false;
		if(emptySave || saveDir == null) {
			saveDir = Path.Combine(Path.GetTempPath(), "cardbattle-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(saveDir);
			Environment.SetEnvironmentVariable("NC_SAVE_DIR", saveDir);
		}
		Scenes.Boot();
	}

	/// <summary>
	/// Carries out typed commands, one a line.
	/// </summary>
	public static string Do(params string[] lines) {
		foreach(string line in lines) Program.Run(line);
		return Program.Screen();
	}
}
