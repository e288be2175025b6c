using System;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Plays the engine's part: loads the main menu, then runs the commands read from standard input, one a line.
	/// </summary>
	public static class Program
	{
		public static void Main()
		{
			Scenes.Register();
			Engine.LoadScene("MainMenu");
			Engine.Frame();
			string tLine;
			while (!Engine.quitRequested && (tLine = Console.ReadLine()) != null && Commands.Run(tLine, Console.Out))
			{
			}
			Engine.Quit();
		}
	}
}
