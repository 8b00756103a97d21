/*
 * Writes a game line and a debug line during a match, then caps the general log at three rows.
 * After five more lines, the file must hold fewer than three rows, ending with the newest.
 */
using System.IO;
using Xunit;

public class LogTests {
	[Fact]
	public void GeneralAndMatchLogsAreWrittenAndRotated() {
		TestGame.Boot();
		TestGame.Do("wait 0.1");
		LogMgr log = LogMgr.S;
		log.StartMatch();
		log.Game("Grunt deployed");
		log.Debugg("not a game line");
		Assert.Contains("Grunt deployed", File.ReadAllText(log.currentGameLogPath));
		Assert.DoesNotContain("not a game line", File.ReadAllText(log.currentGameLogPath));

		log.maxLogFileRows = 3;
		for(int i = 0; i < 5; i++) log.Info("line " + i);
		log.CloseStreams();
		string[] rows = File.ReadAllLines(log.logPath);
		Assert.True(rows.Length < 3);
		Assert.Contains("line 4", rows[rows.Length - 1]);
	}
}
