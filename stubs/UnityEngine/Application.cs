// Stand-in for UnityEngine.Application and SystemLanguage (Unity engine): plain, headless.
using System;
using System.IO;

namespace UnityEngine
{
	public enum SystemLanguage { Chinese, Czech, English, French, German, Italian, Japanese, Portuguese, Russian, Slovak, Spanish, Vietnamese }

	public sealed class Application
	{
		/// <summary>The folder named by GAME_DATA_PATH (read on every call), else ./PersistentData; it exists.</summary>
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				p = string.IsNullOrEmpty(p) ? "./PersistentData" : p;
				Directory.CreateDirectory(p);
				return p;
			}
		}

		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

		/// <summary>Asks the host to stop.</summary>
		public static void Quit() { Engine.quitRequested = true; }
	}
}
