using System;
using System.Diagnostics;
using System.IO;
using System.Text;

/// <summary>
/// One run of the built game (Game.dll, beside the tests) as a person plays it: commands on its
/// standard input, its answers read from its standard output. Each run has a data folder of its own.
/// </summary>
sealed class HostRunner
{
	private readonly Process process;

	public readonly string dataPath;

	/// <summary>
	/// Starts the game on pDataPath, or on a new empty folder.
	/// </summary>
	public HostRunner(string pDataPath = null)
	{
		this.dataPath = pDataPath ?? Directory.CreateTempSubdirectory("crafting-dead-").FullName;
		var tInfo = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Game.dll") + "\"")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			WorkingDirectory = AppContext.BaseDirectory
		};
		tInfo.Environment["GAME_DATA_PATH"] = this.dataPath;
		this.process = Process.Start(tInfo);
	}

	/// <summary>
	/// Sends the commands and returns what the game printed for them, up to its answer to a closing `look`
	/// (or to its end, if it quit).
	/// </summary>
	public string Send(params string[] pCommands)
	{
		this.Write(pCommands);
		this.process.StandardInput.WriteLine("look");
		var tOutput = new StringBuilder();
		string tLine;
		while ((tLine = this.process.StandardOutput.ReadLine()) != null)
		{
			tOutput.AppendLine(tLine);
			if (tLine.StartsWith("look: "))
				break;
		}
		return tOutput.ToString();
	}

	/// <summary>
	/// Sends the commands, ends the input and returns all the game printed until it ended.
	/// </summary>
	public string Quit(params string[] pCommands)
	{
		this.Write(pCommands);
		this.process.StandardInput.Close();
		string tOutput = this.process.StandardOutput.ReadToEnd();
		this.process.WaitForExit();
		return tOutput;
	}

	/// <summary>
	/// From the main menu, makes a world of the mode, name and size slider value (4 gives 17 x 17), and
	/// waits until it is ready; survival's first-start help is closed.
	/// </summary>
	public string NewWorld(bool pSurvival, string pName = "", int pSize = 4)
	{
		return this.Send("click ButtonCreateNewWorld", pSurvival ? "click ToggleSurvival" : "click ToggleCreative", "set SliderWorldSize " + pSize,
			"set WorldName " + pName, "click ButtonNewGame", "wait 2", pSurvival ? "click ButtonOK" : "", "show");
	}

	/// <summary>
	/// Looks straight down and taps, a hand's pace apart, until the block under the player is gone (at
	/// most 60 taps); returns what `show` prints a second later.
	/// </summary>
	public string Mine()
	{
		string tFirst = Look(this.Send("drag 0 -900")), tNow = tFirst;
		for (int i = 0; i < 60 && tNow == tFirst; i++)
			tNow = Look(this.Send("touch 640 360 0.3"));
		// The player drops into the hole.
		return this.Send("wait 1", "show");
	}

	/// <summary>
	/// The last `look` answer in pOutput.
	/// </summary>
	public static string Look(string pOutput)
	{
		return pOutput.Substring(pOutput.LastIndexOf("look: "));
	}

	/// <summary>
	/// The block x, y, z in the last `look` answer of pOutput.
	/// </summary>
	public static int[] Block(string pOutput)
	{
		string[] tWords = Look(pOutput).Split(' ');
		return new[] { int.Parse(tWords[2]), int.Parse(tWords[3]), int.Parse(tWords[4]) };
	}

	/// <summary>
	/// A whole run: the commands, then the end of the input.
	/// </summary>
	public static string Run(string pDataPath, params string[] pCommands)
	{
		return new HostRunner(pDataPath).Quit(pCommands);
	}

	private void Write(string[] pCommands)
	{
		foreach (string tCommand in pCommands)
			this.process.StandardInput.WriteLine(tCommand);
		this.process.StandardInput.Flush();
	}
}

/// <summary>
/// The game in the test's own process, for what its printed text does not show: a fresh engine with
/// the host's scenes, driven by the host's commands.
/// </summary>
static class InProcess
{
	/// <summary>
	/// Starts on the main menu with its data in pDataPath, or in a new empty folder.
	/// </summary>
	public static void Start(string pDataPath = null)
	{
		UnityEngine.Engine.Reset();
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", pDataPath ?? Directory.CreateTempSubdirectory("crafting-dead-").FullName);
		Scenes.Register();
		UnityEngine.Engine.LoadScene("MainMenu");
	}

	/// <summary>
	/// Runs the commands and returns what they printed.
	/// </summary>
	public static string Do(params string[] pCommands)
	{
		var tOutput = new StringWriter();
		foreach (string tCommand in pCommands)
			Host.Commands.Run(tCommand, tOutput);
		return tOutput.ToString();
	}

	/// <summary>
	/// The active component of that type on the object called pName.
	/// </summary>
	public static T Find<T>(string pName) where T : UnityEngine.Component
	{
		return System.Array.Find(UnityEngine.Object.FindObjectsOfType<T>(), pComponent => pComponent.name == pName);
	}

	/// <summary>
	/// Top of the levelled ground.
	/// </summary>
	public static int ground;

	/// <summary>
	/// A new 65 x 65 world (survival with its help closed, or creative) with the ground levelled five
	/// blocks around the player (two layers of stone up to the block under its feet, air above, no NPC)
	/// inside a trench three deep that NPCs from outside cannot climb.
	/// </summary>
	public static CraftingDead.CInGameController Level(bool pSurvival)
	{
		InProcess.Start();
		InProcess.Do("click ButtonCreateNewWorld", pSurvival ? "click ToggleSurvival" : "", "click ButtonNewGame", "wait 2", pSurvival ? "click ButtonOK" : "", "wait 0.5");
		CraftingDead.CInGameController tGame = CraftingDead.CInGameController.Instance;
		ground = UnityEngine.Mathf.RoundToInt(tGame.playerManager.transform.position.y - 1.4f);
		for (int x = -7; x <= 7; x++)
			for (int z = -7; z <= 7; z++)
			{
				bool tInside = Math.Abs(x) <= 5 && Math.Abs(z) <= 5;
				for (int y = ground - 1; tInside && y <= ground; y++)
					tGame.world.CreateBlock(CraftingDead.EBlockType.Stones, x, y, z, true, true);
				for (int y = tInside ? ground + 1 : ground - 2; y < ground + 9; y++)
					if (tGame.world.GetBlock(x, y, z) != null)
						tGame.world.RemoveBlock(x, y, z);
			}
		foreach (CraftingDead.CNpcBase tNpc in UnityEngine.Object.FindObjectsOfType<CraftingDead.CNpcBase>())
			if (Math.Abs(tNpc.transform.position.x) < 9 && Math.Abs(tNpc.transform.position.z) < 9)
				UnityEngine.Object.Destroy(tNpc.gameObject);
		InProcess.Do("wait 0.1");
		return tGame;
	}
}
