// Stand-in for UnityEngine.Resources, TextAsset and ScriptableObject (Unity engine): files in Resources/ beside the program, prefabs from Engine.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>Loads assets by path under Resources, without extension.</summary>
	public sealed class Resources
	{
		/// <summary>ScriptableObjects already read, by path: each is read once.</summary>
		internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		/// <summary>
		/// A GameObject from the prefab table, a TextAsset from Resources/path.txt, a ScriptableObject type from
		/// Resources/path.json (JsonUtility); otherwise null.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance.IsAssignableFrom(typeof(GameObject)) && Engine.prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file + ".txt"))
				return new TextAsset(File.ReadAllText(file + ".txt")) { name = Path.GetFileName(path) };
			if (typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance) && File.Exists(file + ".json"))
			{
				if (!loaded.TryGetValue(path, out Object asset))
				{
					asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
					JsonUtility.Overwrite(File.ReadAllText(file + ".json"), asset);
					asset.name = Path.GetFileName(path);
					loaded[path] = asset;
				}
				return asset;
			}
			return null;
		}
	}

	/// <summary>The text of a .txt file under Resources.</summary>
	public sealed class TextAsset : Object
	{
		public string text { get; }

		internal TextAsset(string pText) { text = pText; }
	}

	/// <summary>A data asset; its fields come from a .json file under Resources.</summary>
	public class ScriptableObject : Object
	{
	}
}
