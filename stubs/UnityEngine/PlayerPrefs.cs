// Stand-in for UnityEngine.PlayerPrefs (Unity engine): kept in PlayerPrefs.json under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>Saved settings; every change is written to the file at once.</summary>
	public sealed class PlayerPrefs
	{
		internal static string loadedPath;
		static Dictionary<string, string> prefs;

		/// <summary>Values by key, "i:", "f:" or "s:" before each; read again when the data path changes.</summary>
		static Dictionary<string, string> Prefs
		{
			get
			{
				string p = FilePath;
				if (p != loadedPath)
				{
					loadedPath = p;
					prefs = File.Exists(p) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(p)) : new Dictionary<string, string>();
				}
				return prefs;
			}
		}

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

		public static string GetString(string key, string defaultValue = "")
		{
			return Prefs.TryGetValue(key, out string v) && v.StartsWith("s:") ? v.Substring(2) : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return Prefs.TryGetValue(key, out string v) && v.StartsWith("f:") ? float.Parse(v.Substring(2), CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture)); }

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Prefs.TryGetValue(key, out string v) && v.StartsWith("i:") ? int.Parse(v.Substring(2), CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture)); }

		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs)); }

		static void Set(string pKey, string pValue)
		{
			Prefs[pKey] = pValue;
			// Unity writes preferences to disk only on Save or when the application quits; this
			// stub writes the whole file after every SetInt or SetFloat.
			Save();
		}
	}
}
