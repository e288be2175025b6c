// Stand-in for UnityEngine.GameObject (Unity engine): plain, headless; holds components and activation state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A scene object: a Transform plus components.</summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		/// <summary>Part of a prefab template: outside the scene, never sent messages.</summary>
		internal readonly bool template;
		/// <summary>Kept through scene loads (DontDestroyOnLoad on its root).</summary>
		internal bool kept;
		Transform tr;

		public GameObject(string name) : this(name, Type.EmptyTypes) { }

		/// <summary>An active root object; a RectTransform among the types becomes its transform.</summary>
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			template = Engine.templating > 0;
			if (!template) Engine.objects.Add(this);
			tr = (Transform)Attach(Array.Exists(components, t => typeof(RectTransform).IsAssignableFrom(t)) ? typeof(RectTransform) : typeof(Transform), false);
			foreach (Type t in components)
				if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		public Transform transform { get { return tr; } }

		public int layer { get; set; }

		public string tag { get; set; } = "Untagged";

		public bool activeSelf { get; internal set; } = true;

		public bool activeInHierarchy { get { return activeSelf && (tr.parentT == null || tr.parentT.go.activeInHierarchy); } }

		/// <summary>Activates or deactivates; components get Awake (first time), OnEnable or OnDisable.</summary>
		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy) Propagate(this, value);
		}

		/// <summary>Sends the activation messages down the hierarchy after g's activeInHierarchy became pOn.</summary>
		internal static void Propagate(GameObject g, bool pOn)
		{
			foreach (Component c in g.components.ToArray())
			{
				if (g.activeInHierarchy != pOn) return;
				if (pOn) c.Activate(); else c.Deactivate();
			}
			foreach (Transform t in g.tr.children.ToArray())
				if (t.go.activeSelf && t.go.activeInHierarchy == pOn) Propagate(t.go, pOn);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Adds the component (and those it requires); Awake and OnEnable run inside the call when active.</summary>
		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (!typeof(Transform).IsAssignableFrom(r.type) && components.Find(r.type.IsInstanceOfType) == null) AddComponent(r.type);
			Component c = Attach(componentType, false);
			if (!c.held && activeInHierarchy) c.Activate();
			return c;
		}

		internal Component Attach(Type t, bool pHold)
		{
			Component c = (Component)Activator.CreateInstance(t, true);
			c.go = this;
			c.held = pHold || template || Engine.building > 0;
			c.msgs = Engine.Messages(t);
			components.Add(c);
			if (!template) Engine.components.Add(c);
			return c;
		}

		/// <summary>The first component assignable to T, or a real null.</summary>
		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t && !c.destroyed) return t;
			return default(T);
		}

		/// <summary>The first T on this object or an ancestor, active objects only.</summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = tr; t != null; t = t.parentT)
				if (t.go.activeInHierarchy)
				{
					T c = t.go.GetComponent<T>();
					if (c != null) return c;
				}
			return default(T);
		}
	}
}
