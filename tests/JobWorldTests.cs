using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Jobs 3 and 9: a new world in each mode, and the day and night.
/// </summary>
public class JobWorldTests
{
	[Fact]
	public void NewCreativeWorldLoadsToFullWithTerrainUnderThePlayerAndTheHud()
	{
		var tGame = new HostRunner();
		string tLoading = tGame.Send("click ButtonCreateNewWorld", "set SliderWorldSize 4", "click ButtonNewGame",
			"wait 0.02", "show", "wait 0.02", "show", "wait 0.02", "show", "wait 0.02", "show", "wait 0.02", "show", "wait 0.02", "show");
		// A 17 x 17 world is four columns of chunks, one a frame.
		Assert.Matches("(?s)LoadingProgress: 25 %.*LoadingProgress: 50 %.*LoadingProgress: 75 %.*LoadingProgress: 100 %", tLoading);
		string tHud = tGame.Send("wait 0.02", "show");
		Assert.Contains("Health: 100\nArmor: 0\nClock: 07:00, Day 1\n", tHud);
		Assert.DoesNotContain("Loading", tHud);
		Assert.Matches("look: Chunk 0 \\d+ 0\n$", tGame.Send("drag 0 -900"));
		tGame.Quit();
		// An empty name gives the default one.
		Assert.True(File.Exists(Path.Combine(tGame.dataPath, "Saves", "Default World", "ok")));
	}

	[Fact]
	public void NewSurvivalWorldShowsTheHelpOnceAndStaysPausedUntilOk()
	{
		var tGame = new HostRunner();
		string tHelp = tGame.Send("click ButtonCreateNewWorld", "click ToggleSurvival", "set SliderWorldSize 4", "set WorldName Alpha",
			"click ButtonNewGame", "wait 3", "show");
		Assert.Contains("menu: FirstStartHelp", tHelp);
		Assert.Contains("Clock: \n", tHelp);
		string tPlaying = tGame.Send("click ButtonOK", "wait 1", "show");
		Assert.Contains("menu: InGameMenu", tPlaying);
		Assert.Contains("Clock: 07:0", tPlaying);
		tGame.Quit();
		Assert.True(File.Exists(Path.Combine(tGame.dataPath, "Saves", "Alpha", "ok")));

		string tAgain = HostRunner.Run(tGame.dataPath, "click ButtonCreateNewWorld", "click ToggleSurvival", "set SliderWorldSize 4",
			"click ButtonNewGame", "wait 3", "show");
		Assert.Contains("menu: InGameMenu", tAgain);
		Assert.DoesNotContain("HelpText", tAgain);
	}

	[Fact]
	public void ClockTurnsToNightAt21AndCountsTheNewDayAtDawn()
	{
		var tGame = new HostRunner();
		tGame.NewWorld(false);
		// A day is 240 s: 7:00 is second 70, 21:00 second 210. The first ad, at 120 s, stops the clock for 3 s.
		Assert.Contains("Clock: 20:", tGame.Send("wait 133", "show"));
		Assert.Matches("Clock: 21:\\d\\d, Night 1\n", tGame.Send("wait 10", "show"));
		string tDawn = tGame.Quit("wait 100", "show");
		Assert.Contains("analytics: event DayController NewDay 2", tDawn);
		Assert.Matches("Clock: 07:\\d\\d, Day 2\n", tDawn);
	}
}
