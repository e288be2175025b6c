// Stand-in for UnityEngine.JsonUtility (Unity engine): Unity's field rules over System.Text.Json; Dictionary as {"Key","Value"} pairs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
	/// <summary>
	/// Public and [SerializeField] fields of [Serializable] types, arrays, List, Dictionary (as Key/Value pairs),
	/// enums as numbers. FromJson runs no constructor.
	/// </summary>
	public static class JsonUtility
	{
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		public static string ToJson(object obj) { return obj == null ? "" : Write(obj, obj.GetType()).ToJsonString(); }

		public static T FromJson<T>(string json) { return (T)Read(JsonNode.Parse(json), typeof(T), null); }

		/// <summary>Sets the fields of pTarget from the text.</summary>
		internal static void Overwrite(string pJson, object pTarget) { Read(JsonNode.Parse(pJson), pTarget.GetType(), pTarget); }

		static JsonNode Write(object v, Type t)
		{
			if (t.IsEnum) return JsonValue.Create(Convert.ToInt64(v));
			if (t.IsPrimitive || t == typeof(string)) return JsonSerializer.SerializeToNode(v ?? "", t);
			JsonArray a = new JsonArray();
			if (IsDictionary(t))
			{
				Type[] g = t.GetGenericArguments();
				if (v != null)
					foreach (DictionaryEntry e in (IDictionary)v)
						a.Add(new JsonObject { ["Key"] = Write(e.Key, g[0]), ["Value"] = Write(e.Value, g[1]) });
				return a;
			}
			Type el = Element(t);
			if (el != null)
			{
				if (v != null)
					foreach (object x in (IList)v) a.Add(Write(x, el));
				return a;
			}
			JsonObject o = new JsonObject();
			if (v != null)
				foreach (FieldInfo f in Fields(t))
					if (Serialized(f, true)) o[f.Name] = Write(f.GetValue(v), f.FieldType);
			return o;
		}

		static object Read(JsonNode n, Type t, object pInto)
		{
			if (n == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t.IsEnum) return Enum.ToObject(t, n.GetValue<long>());
			if (t.IsPrimitive || t == typeof(string)) return n.Deserialize(t);
			if (IsDictionary(t))
			{
				Type[] g = t.GetGenericArguments();
				IDictionary d = (IDictionary)Activator.CreateInstance(t);
				foreach (JsonNode p in n.AsArray()) d[Read(p["Key"], g[0], null)] = Read(p["Value"], g[1], null);
				return d;
			}
			Type el = Element(t);
			if (el != null)
			{
				JsonArray items = n.AsArray();
				IList l = t.IsArray ? Array.CreateInstance(el, items.Count) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < items.Count; i++)
					if (t.IsArray) l[i] = Read(items[i], el, null);
					else l.Add(Read(items[i], el, null));
				return l;
			}
			object o = pInto ?? (t.IsValueType ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t));
			JsonObject j = n.AsObject();
			foreach (FieldInfo f in Fields(t))
				if (Serialized(f, true) && j.TryGetPropertyValue(f.Name, out JsonNode x)) f.SetValue(o, Read(x, f.FieldType, null));
			return o;
		}

		static bool IsDictionary(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>); }

		/// <summary>Element type of a one-dimensional array or List, else null.</summary>
		static Type Element(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 ? t.GetElementType() : null;
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
		}

		#region Field rules (shared with Instantiate)

		/// <summary>Instance fields, base class first, below the engine's own base classes.</summary>
		internal static FieldInfo[] Fields(Type t)
		{
			if (!fieldCache.TryGetValue(t, out FieldInfo[] fields))
			{
				List<FieldInfo> list = new List<FieldInfo>();
				for (Type b = t; b != null && b != typeof(object) && b != typeof(Object) && b != typeof(Component) && b != typeof(Behaviour) && b != typeof(MonoBehaviour) && b != typeof(ScriptableObject); b = b.BaseType)
					list.InsertRange(0, b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
				fields = list.ToArray();
				fieldCache[t] = fields;
			}
			return fields;
		}

		/// <summary>Public or [SerializeField], not readonly or [NonSerialized], of a serializable type.</summary>
		internal static bool Serialized(FieldInfo f, bool pJson)
		{
			return !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && SerializableType(f.FieldType, pJson);
		}

		/// <summary>
		/// Primitives, strings, enums, [Serializable] project types and engine structs, UnityEvents, arrays and Lists of
		/// them; engine objects (references) only for Instantiate, Dictionary only for JSON.
		/// </summary>
		internal static bool SerializableType(Type t, bool pJson)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return !pJson;
			Type el = Element(t);
			if (el != null) return SerializableType(el, pJson);
			if (IsDictionary(t)) return pJson && Array.TrueForAll(t.GetGenericArguments(), a => SerializableType(a, true));
			for (Type b = t; b != null; b = b.BaseType)
				if (b.Namespace == "UnityEngine.Events") return true;
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");
		}

		#endregion
	}
}
