using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using CraftingDead;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Jobs 10 to 13: the pause menu, loading a saved world, the autosave and the ads.
/// </summary>
public class JobSaveTests
{
	[Fact]
	public void PauseStopsTheGameAndItsMenuResumesSavesListsTheWorldsAndGoesToTheMainMenu()
	{
		var tGame = new HostRunner();
		tGame.NewWorld(false, "Paused");
		string tPaused = tGame.Send("key Escape", "show", "wait 2", "show");
		Assert.Contains("menu: PausaMenu", tPaused);
		string[] tClocks = Regex.Matches(tPaused, "Clock: .*").Select(pMatch => pMatch.Value).ToArray();
		Assert.Equal(tClocks[0], tClocks[1]);
		Assert.Contains("menu: InGameMenu", tGame.Send("click ButtonBackToGame", "show"));
		Assert.Contains("menu: PausaMenu", tGame.Send("click ButtonPause", "click ButtonSaveGame", "show"));
		string tLoad = tGame.Send("click ButtonLoadGame", "show");
		Assert.Contains("menu: LoadGamePausaMenu", tLoad);
		Assert.Contains("ButtonLoadWorld_Paused: Paused", tLoad);
		Assert.Contains("menu: PausaMenu", tGame.Send("click ButtonBack", "show"));
		Assert.Contains("menu: (none)\nTitle: Crafting Dead", tGame.Quit("click ButtonMainMenu", "show"));
		Assert.All(new[] { "world", "player", "NPC" }, pFile => Assert.True(File.Exists(Path.Combine(tGame.dataPath, "Saves", "Paused", pFile))));
	}

	[Fact]
	public void SavedWorldComesBackWithItsBlocksPlayerInventoryNpcsAndTimeOfDay()
	{
		var tFirst = new HostRunner();
		tFirst.NewWorld(true, "Keep");
		tFirst.Mine();
		string tSaved = tFirst.Send("wait 5", "key Escape", "click ButtonSaveGame", "show");
		tFirst.Quit();
		string tFolder = Path.Combine(tFirst.dataPath, "Saves", "Keep");
		JsonElement tPlayer = JsonDocument.Parse(File.ReadAllText(Path.Combine(tFolder, "player"))).RootElement.GetProperty("position");
		// The files of the chunks beside the player's column are lost.
		foreach (string tChunk in Directory.GetFiles(tFolder, "chunk_*").Where(pFile => Regex.IsMatch(pFile, "chunk_-|,-\\d+$")))
			File.Delete(tChunk);

		InProcess.Start(tFirst.dataPath);
		string tLoaded = InProcess.Do("click ButtonLoadWorld_Keep", "wait 0.4", "show");
		CInGameController tGame = CInGameController.Instance;
		// The player stands where it was, in the hole it dug, with its health and piece.
		Vector3 tAt = tGame.playerManager.transform.position;
		Assert.Equal(new[] { tPlayer.GetProperty("x").GetSingle(), tPlayer.GetProperty("y").GetSingle(), tPlayer.GetProperty("z").GetSingle() },
			new[] { tAt.x, tAt.y, tAt.z });
		Assert.Null(tGame.world.GetBlock(0, Mathf.RoundToInt(tAt.y - 0.4f), 0));
		Assert.Contains("Slot0: 1\n", tLoaded);
		Assert.Equal(Regex.Match(tSaved, "Health: .*").Value, Regex.Match(tLoaded, "Health: .*").Value);
		Assert.InRange(Minutes(tLoaded) - Minutes(tSaved), 0, 10);
		JsonElement tNpcs = JsonDocument.Parse(File.ReadAllText(Path.Combine(tFolder, "NPC"))).RootElement.GetProperty("npcs");
		Assert.Equal(tNpcs.GetArrayLength(), Object.FindObjectsOfType<CNpcBase>().Length);
		// The chunks whose files were lost are made anew inside the world (x and z from -8), with plants on their own ground.
		Assert.Null(tGame.world.GetBlock(-10, 1, -10));
		Assert.NotNull(tGame.world.GetBlock(-2, 1, -2));
		int tPlants = 0;
		for (int x = -12; x < 8; x++)
			for (int z = -12; z < 8; z++)
				for (int y = 1; y < 12 && (x < 0 || z < 0); y++)
					if (tGame.world.GetBlock(x, y, z) != null && CConfigBlocks.GetBlockData(tGame.world.GetBlock(x, y, z).type).category == EBlockCategory.Sprite)
					{
						tPlants++;
						Assert.NotNull(tGame.world.GetBlock(x, y - 1, z));
					}
		Assert.NotEqual(0, tPlants);
	}

	[Fact]
	public void GameSavesItselfAfterAMinuteOfPlay()
	{
		var tGame = new HostRunner();
		tGame.NewWorld(false, "Auto");
		string tPlayer = Path.Combine(tGame.dataPath, "Saves", "Auto", "player");
		tGame.Send("wait 30");
		Assert.False(File.Exists(tPlayer));
		tGame.Quit("wait 31");
		Assert.True(File.Exists(tPlayer));
	}

	[Fact]
	public void AdsComeAfterTheFirstWaitKeptAcrossRunsWithACountdownThenPlayResumes()
	{
		// 100 of the first 120 seconds pass in the first run.
		var tFirst = new HostRunner();
		tFirst.NewWorld(false);
		tFirst.Quit("wait 100");

		// The first ad then shows once the remaining 20 have passed.
		var tSecond = new HostRunner(tFirst.dataPath);
		tSecond.NewWorld(false);
		Assert.DoesNotContain("CommercialBreak", tSecond.Send("wait 15", "show"));
		string tBreak = "";
		for (int i = 0; i < 20 && !tBreak.Contains("ad: AdMob interstitial shows"); i++)
			tBreak += tSecond.Send("wait 0.5", "show");
		Assert.Matches("(?s)CommercialBreakCountdown: 2.*CommercialBreakCountdown: 1.*ad: AdMob interstitial shows", tBreak);
		string tAfter = tSecond.Quit("wait 1.5", "show", "wait 1", "show");
		Assert.DoesNotContain("CommercialBreak", tAfter);
		Assert.Equal(2, Regex.Matches(tAfter, "Clock: .*").Select(pMatch => pMatch.Value).Distinct().Count());
	}

	/// <summary>
	/// Minutes of the day on the clock `show` printed.
	/// </summary>
	private static int Minutes(string pShow)
	{
		Match tClock = Regex.Match(pShow, "Clock: (\\d\\d):(\\d\\d)");
		return int.Parse(tClock.Groups[1].Value) * 60 + int.Parse(tClock.Groups[2].Value);
	}
}
