using System;

/// <summary>
/// The start: does the engine's part (builds the scenes, runs frames, takes typed commands).
/// </summary>
public static class Program {
	public static int Main(string[] args) {
		Console.WriteLine("Program - Main");
		return 0;
	}
}
