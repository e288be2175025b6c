using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using CraftingDead;
using SolvoTix;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Jobs 10 to 15: the pause menu, loading, autosave, the ads, looking and walking, and the POI.
/// </summary>
public class JobSessionTests
{
	[Fact]
	public void PauseStopsTheGameUntilBackAndSavesListsWorldsAndLeavesToTheMainMenu()
	{
		var tGame = new HostRunner();
		string tClock = Clock(tGame.NewWorld(false, "Paused"));
		string tPaused = tGame.Send("key Escape", "wait 5", "show");
		Assert.Contains("menu: PausaMenu", tPaused);
		Assert.Equal(tClock, Clock(tPaused));
		string tBack = tGame.Send("click ButtonBackToGame", "wait 1", "show");
		Assert.Contains("menu: InGameMenu", tBack);
		Assert.NotEqual(tClock, Clock(tBack));
		string tLoad = tGame.Send("click ButtonPause", "click ButtonSaveGame", "click ButtonLoadGame", "show");
		Assert.Contains("menu: LoadGamePausaMenu", tLoad);
		Assert.Contains("ButtonLoadWorld_Paused: Paused\n", tLoad);
		Assert.Contains("menu: (none)\nTitle: Crafting Dead", tGame.Quit("click ButtonBack", "click ButtonMainMenu", "show"));
		// Too soon for the autosave: the files are the button's.
		foreach (string tFile in new[] { "world", "player", "NPC" })
			Assert.True(File.Exists(Path.Combine(tGame.dataPath, "Saves", "Paused", tFile)));
	}

	[Fact]
	public void SavedWorldLoadsFromTheMainMenuWithBlocksPlayerNpcsAndTimeOfDay()
	{
		string tPath = Directory.CreateTempSubdirectory("crafting-dead-").FullName;
		InProcess.Start(tPath);
		InProcess.Do("click ButtonCreateNewWorld", "click ToggleSurvival", "set SliderWorldSize 4", "set WorldName Kept", "click ButtonNewGame", "wait 2",
			"click ButtonOK");
		CInGameController tGame = CInGameController.Instance;
		tGame.npcManager.GenerateNPC(ENpcType.Zombie, new Vector3(5, tGame.world.GetHeight(5, 5) + 1, 5), Quaternion.identity);
		InProcess.Do("drag 450 -300", "walk 0 1 0.3", "wait 3");
		tGame.world.CreateBlock(EBlockType.RedBrick, 3, 15, 3, true, true, true, EDirection.Left);
		tGame.world.RemoveBlock(-3, tGame.world.GetHeight(-3, -3) - 1, -3);
		tGame.playerManager.AddPiece(EBlockType.Gold);
		tGame.playerManager.GetDamage(new DamageInfo(0, 0, 0, 7));
		// Taken as the button saves: falling NPCs fall on under the pause.
		InProcess.Do("click ButtonPause");
		string tSaved = State(tGame);
		InProcess.Do("click ButtonSaveGame");
		Assert.Contains("Zombie", tSaved);
		InProcess.Do("click ButtonMainMenu");
		// The NPCs are the last of the save's files, written by the storage's own thread.
		Assert.True(SpinWait.SpinUntil(() => new FileInfo(Path.Combine(tPath, "Saves", "Kept", "NPC")) is { Exists: true, Length: > 0 }, 5000));
		InProcess.Do("click ButtonLoadWorld_Kept");
		for (int i = 0; i < 100 && Object.FindObjectsOfType<CPlayerManager>().Length == 0; i++)
			InProcess.Do("wait 0.02");
		Assert.Equal(tSaved, State(CInGameController.Instance));
	}

	[Fact]
	public void GameSavesItselfAfterEachMinuteOfUnpausedPlay()
	{
		var tGame = new HostRunner();
		tGame.NewWorld(false, "Auto");
		tGame.Quit("click ButtonPause", "wait 30", "click ButtonBackToGame", "wait 65");
		// The clock starts at second 70 with the autosave's count, and neither runs while paused.
		string tWorld = File.ReadAllText(Path.Combine(tGame.dataPath, "Saves", "Auto", "world"));
		Assert.InRange(float.Parse(Regex.Match(tWorld, "\"seconds\":([0-9.]+)").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture), 129.9f, 130.1f);
		Assert.True(File.Exists(Path.Combine(tGame.dataPath, "Saves", "Auto", "player")));
	}

	[Fact]
	public void AfterTheFirstWaitKeptAcrossRunsCommercialBreaksCountDownShowTheAdAndResumeEvery140Seconds()
	{
		var tFirst = new HostRunner();
		tFirst.NewWorld(false);
		tFirst.Quit("wait 100");

		// The first wait is 120 s of play (100 of them in the first run), then an ad every 140 s.
		var tGame = new HostRunner(tFirst.dataPath);
		tGame.NewWorld(false);
		for (int tBreak = 0; tBreak < 2; tBreak++)
		{
			string tShown = tGame.Send(tBreak == 0 ? "wait 145" : "wait 135", "show");
			Assert.DoesNotContain("CommercialBreak", tShown);
			for (int i = 0; i < 30 && !tShown.Contains("CommercialBreakCountdown: 2"); i++)
				tShown = tGame.Send("wait 0.5", "show");
			Assert.Contains("CommercialBreakCountdown: 2\n", tShown);
			string tOne = tGame.Send("wait 1", "show");
			Assert.Contains("CommercialBreakCountdown: 1\n", tOne);
			// The game stands still under the break.
			Assert.Equal(Clock(tShown), Clock(tOne));
			string tAd = tGame.Send("wait 1.5", "show");
			Assert.Contains("ad: AdMob interstitial shows", tAd);
			string tResumed = tGame.Send("wait 1", "show");
			Assert.DoesNotContain("CommercialBreak", tResumed);
			Assert.Contains("menu: InGameMenu", tResumed);
			Assert.NotEqual(Clock(tAd), Clock(tResumed));
		}
		tGame.Quit();
	}

	[Fact]
	public void DragTurnsTheViewWithPitchHeldWithin90DegreesAndWalkMovesThePlayerOverTheGround()
	{
		// The editor's flat ground: over hills a step a block high stops the walk.
		InProcess.Start();
		Transform tPlayer = NewGame(CCraftingDead.EGameMode.EditorMode, "Walk").playerManager.transform, tCamera = Camera.main.transform;
		float tYaw = tPlayer.eulerAngles.y;
		// The default sensitivity turns a tenth of a degree a pixel.
		InProcess.Do("drag 450 0");
		Assert.Equal(45, (tPlayer.eulerAngles.y - tYaw + 360) % 360, 1);
		// Past straight down or up the view stops, so a quarter turn back is level again.
		InProcess.Do("drag 0 -2000", "drag 0 900");
		Assert.Equal(0, tCamera.forward.y, 2);
		InProcess.Do("drag 0 2000", "drag 0 -900");
		Assert.Equal(0, tCamera.forward.y, 2);

		Vector3 tFrom = tPlayer.position;
		Assert.Matches("look: Chunk 1 0 1\n", InProcess.Do("walk 0 1 0.4", "drag 0 -900", "look"));
		Assert.Equal(2, (tPlayer.position - tFrom).magnitude, 2);
	}

	[Fact]
	public void EditorWorldIsFlatWithoutNpcsAndSavePoiStampsItsBlocksInANewWorldOfItsName()
	{
		InProcess.Start();
		CInGameController tGame = NewGame(CCraftingDead.EGameMode.EditorMode, "Poi");
		for (int x = -8; x <= 8; x++)
			for (int z = -8; z <= 8; z++)
				Assert.Equal(1, tGame.world.GetHeight(x, z));
		Assert.NotNull(InProcess.Find<BoxCollider>("EditorCenterCube"));
		Assert.Empty(Object.FindObjectsOfType<CNpcBase>());

		tGame.world.CreateBlock(EBlockType.RedBrick, 2, 1, 3, true, false, true, EDirection.Left);
		tGame.savePOI = true;
		string tPoi = Path.Combine(Application.persistentDataPath, "Saves", "Poi", "POI01.poi");
		Assert.True(SpinWait.SpinUntil(() => new FileInfo(tPoi) is { Exists: true, Length: > 0 }, 5000));

		// Each of the four chunk columns of a 17 x 17 world stamps the POI around its centre, at x and z of -4 or 4.
		tGame = NewGame(CCraftingDead.EGameMode.EditorMode, "Poi");
		foreach (int x in new[] { -2, 6 })
			foreach (int z in new[] { -1, 7 })
			{
				CBlock tBlock = tGame.world.GetBlock(x, 1, z);
				Assert.Equal(EBlockType.RedBrick, tBlock.type);
				Assert.Equal(EDirection.Left, tBlock.frontSide);
			}
	}

	/// <summary>
	/// A new 17 x 17 world of the mode and name, through the session's public calls, once it is ready.
	/// </summary>
	private static CInGameController NewGame(CCraftingDead.EGameMode pMode, string pName)
	{
		CCraftingDead tSession = MonoSingletonPersistent<CCraftingDead>.Instance;
		tSession.SetNewGame(pMode, pName, 17);
		tSession.LoadGameScene();
		InProcess.Do("wait 1");
		return CInGameController.Instance;
	}

	/// <summary>
	/// The last clock text in pOutput.
	/// </summary>
	private static string Clock(string pOutput)
	{
		return Regex.Match(pOutput, "Clock: .*", RegexOptions.RightToLeft).Value;
	}

	/// <summary>
	/// What a save keeps: two changed blocks, the player's place, view, health and inventory, each NPC, and the time of day.
	/// </summary>
	private static string State(CInGameController pGame)
	{
		CPlayerManager tPlayer = pGame.playerManager;
		CBlock tBrick = pGame.world.GetBlock(3, 15, 3);
		return string.Join("\n", tBrick.type, tBrick.frontSide, pGame.world.GetHeight(-3, -3), tPlayer.transform.position, tPlayer.transform.rotation,
			Camera.main.transform.rotation, tPlayer.damageHandler.health, pGame.inventory.GetItemAmount(EBlockType.Gold), string.Join(" ", pGame.bottomBar.backpackItems),
			string.Join(" ", Object.FindObjectsOfType<CNpcBase>().Select(pNpc => pNpc.type + " " + pNpc.transform.position + " " + pNpc.damageHandler.health).OrderBy(pNpc => pNpc)),
			pGame.dayController.seconds.ToString("F1"), pGame.gameMode);
	}
}
