// Stand-in for the Unity engine's player loop, scene loading and prefab assets: the host and tests drive it through Engine.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The engine's own entry points: scenes, prefabs, frames and quitting.</summary>
	public static class Engine
	{
		internal const int Awake = 0, OnEnable = 1, Start = 2, FixedUpdate = 3, Update = 4, OnGUI = 5, OnDisable = 6, OnDestroy = 7, OnApplicationQuit = 8;
		static readonly string[] messageNames = { "Awake", "OnEnable", "Start", "FixedUpdate", "Update", "OnGUI", "OnDisable", "OnDestroy", "OnApplicationQuit" };
		static readonly Dictionary<Type, MethodInfo[]> messageTables = new Dictionary<Type, MethodInfo[]>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		/// <summary>Scene GameObjects and components in creation order (templates are not listed).</summary>
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		/// <summary>Above 0 while a scene builder or a prefab builder runs.</summary>
		internal static int building, templating;
		static string pendingScene;

		public static bool quitRequested { get; internal set; }

		/// <summary>SceneManager.LoadScene(pName) runs pBuilder.</summary>
		public static void RegisterScene(string pName, Action pBuilder) { scenes[pName] = pBuilder; }

		/// <summary>Loads the scene now: destroys roots not kept, runs the builder, then sends Awake/OnEnable.</summary>
		public static void LoadScene(string pName)
		{
			DestroyPending();
			if (!scenes.TryGetValue(pName, out Action builder))
			{
				Debug.LogError("Scene '" + pName + "' couldn't be loaded");
				return;
			}
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.transform.parentT == null && !g.kept) Kill(g);
			Compact();
			int from = components.Count;
			building++;
			try { builder(); }
			finally { building--; }
			foreach (Component c in components.GetRange(from, components.Count - from))
				if (c.held && !c.destroyed)
				{
					c.held = false;
					if (c.go.activeInHierarchy) c.Activate();
				}
		}

		/// <summary>A template outside any scene: everything made while pBuild runs belongs to it; no messages.</summary>
		public static GameObject CreatePrefab(string pName, Action<GameObject> pBuild)
		{
			templating++;
			try
			{
				GameObject g = new GameObject(pName);
				pBuild(g);
				return g;
			}
			finally { templating--; }
		}

		/// <summary>Resources.Load&lt;GameObject&gt;(pResourcesPath) returns pTemplate.</summary>
		public static void RegisterPrefab(string pResourcesPath, GameObject pTemplate) { prefabs[pResourcesPath] = pTemplate; }

		/// <summary>One frame of 0.02 s.</summary>
		public static void Frame()
		{
			Time.frames++;
			Input.NextFrame();
			Pass(FixedUpdate);
			Physics.Step();
			foreach (Component c in components.ToArray())
				if (c.on && !c.started && !c.destroyed)
				{
					c.started = true;
					Send(c, Start);
				}
			Pass(Update);
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.frame < Time.frames && Time.now + 1e-6 >= c.resumeAt && (c.waitFor == null || c.waitFor.done)) Step(c);
			coroutines.RemoveAll(c => c.done);
			foreach (Invocation i in invokes.ToArray())
				if (!i.done && Time.now + 1e-6 >= i.at)
				{
					if (i.rate < 0) i.done = true;
					else i.at += i.rate;
					Call(i.owner, i.name);
				}
			invokes.RemoveAll(i => i.done);
			LeanTween.Step();
			Pass(OnGUI);
			DestroyPending();
			if (pendingScene != null)
			{
				string s = pendingScene;
				pendingScene = null;
				LoadScene(s);
			}
		}

		/// <summary>Frames for pSeconds of game time.</summary>
		public static void Frames(float pSeconds)
		{
			for (int i = (int)Math.Ceiling(pSeconds / 0.02 - 1e-4); i > 0; i--) Frame();
		}

		/// <summary>Sends OnApplicationQuit.</summary>
		public static void Quit()
		{
			foreach (Component c in components.ToArray())
				if (c.awoken && !c.destroyed) Send(c, OnApplicationQuit);
		}

		/// <summary>For tests: destroys every object (kept ones too), forgets scenes, prefabs and loaded assets, time 0.</summary>
		public static void Reset()
		{
			DestroyPending();
			while (objects.Count > 0)
			{
				foreach (GameObject g in objects.ToArray())
					if (!g.destroyed && g.transform.parentT == null) Kill(g);
				DestroyPending();
			}
			coroutines.Clear();
			invokes.Clear();
			scenes.Clear();
			prefabs.Clear();
			Resources.loaded.Clear();
			PlayerPrefs.loadedPath = null;
			pendingScene = null;
			quitRequested = false;
			building = templating = 0;
			Time.frames = 0;
		}

		internal static void RequestScene(string pName) { pendingScene = pName; }

		#region Destruction

		static void DestroyPending()
		{
			while (toDestroy.Count > 0)
			{
				Object[] list = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (Object o in list) Kill(o);
			}
			Compact();
		}

		static void Compact()
		{
			objects.RemoveAll(g => g.destroyed);
			components.RemoveAll(c => c.destroyed);
			coroutines.RemoveAll(c => c.done);
		}

		/// <summary>Destroys now: OnDisable, then OnDestroy, for a component or a whole GameObject tree.</summary>
		static void Kill(Object o)
		{
			if (o.destroyed) return;
			if (o is Component c)
			{
				c.Deactivate();
				c.Kill();
				c.go.components.Remove(c);
				return;
			}
			if (o is GameObject g)
			{
				List<GameObject> tree = new List<GameObject>();
				Collect(g, tree);
				foreach (GameObject x in tree)
					foreach (Component k in x.components.ToArray()) k.Deactivate();
				foreach (GameObject x in tree)
					foreach (Component k in x.components.ToArray()) k.Kill();
				foreach (GameObject x in tree) x.destroyed = true;
				g.transform.parentT?.children.Remove(g.transform);
				return;
			}
			o.destroyed = true;
		}

		static void Collect(GameObject g, List<GameObject> pTree)
		{
			pTree.Add(g);
			foreach (Transform t in g.transform.children) Collect(t.go, pTree);
		}

		#endregion

		#region Messages and coroutines

		static void Pass(int pMessage)
		{
			foreach (Component c in components.ToArray())
				if (c.started && c.on && !c.destroyed) Send(c, pMessage);
		}

		/// <summary>The message methods of a type: most-derived parameterless declaration, any accessibility.</summary>
		internal static MethodInfo[] Messages(Type t)
		{
			if (!messageTables.TryGetValue(t, out MethodInfo[] table))
			{
				table = Array.ConvertAll(messageNames, n => Find(t, n));
				messageTables[t] = table;
			}
			return table;
		}

		static MethodInfo Find(Type t, string pName)
		{
			if (!methods.TryGetValue((t, pName), out MethodInfo m))
			{
				for (Type b = t; b != null && m == null; b = b.BaseType)
					m = b.GetMethod(pName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[(t, pName)] = m;
			}
			return m;
		}

		internal static void Send(Component c, int pMessage) { Run(c, c.msgs[pMessage]); }

		/// <summary>Calls the parameterless method of that name (Invoke).</summary>
		static void Call(MonoBehaviour c, string pName) { Run(c, Find(c.GetType(), pName)); }

		/// <summary>Exceptions are logged, as the engine does, and the frame goes on.</summary>
		static void Run(Component c, MethodInfo m)
		{
			if (m == null) return;
			try { m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null); }
			catch (Exception e) { Report(e, c.GetType().Name + "." + m.Name); }
		}

		static void Report(Exception e, string pWhere)
		{
			Debug.LogError(e.GetType().Name + ": " + e.Message + " (in " + pWhere + ")");
			Console.Error.WriteLine(e);
		}

		/// <summary>Runs the coroutine to its next yield and notes what it waits for.</summary>
		internal static void Step(Coroutine c)
		{
			c.frame = Time.frames;
			bool more = false;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Report(e, c.owner.GetType().Name + " coroutine"); }
			if (!more) c.done = true;
			if (c.done) return;
			object y = c.routine.Current;
			c.resumeAt = y is WaitForSeconds w ? Time.now + w.seconds : 0;
			c.waitFor = y as Coroutine ?? (y is System.Collections.IEnumerator e2 ? c.owner.StartCoroutine(e2) : null);
		}

		internal static void StopCoroutines(MonoBehaviour m)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == m) c.done = true;
		}

		#endregion
	}
}
