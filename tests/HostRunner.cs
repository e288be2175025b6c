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
