// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (Unity engine): plain, headless; messages by reflection.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>A part of a GameObject.</summary>
	public class Component : Object
	{
		internal GameObject go;
		/// <summary>Made while a scene or template was built, or inside Instantiate: no messages yet.</summary>
		internal bool held;
		internal bool awoken, started;
		/// <summary>OnEnable was sent and OnDisable not since: active and enabled.</summary>
		internal bool on;
		internal MethodInfo[] msgs;

		/// <summary>Null once the component is destroyed.</summary>
		public GameObject gameObject { get { return destroyed ? null : go; } }

		public Transform transform { get { return go.transform; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }

		internal virtual bool selfEnabled { get { return true; } }

		/// <summary>Awake the first time, then OnEnable when active and enabled.</summary>
		internal void Activate()
		{
			if (held || destroyed) return;
			if (!awoken)
			{
				awoken = true;
				Engine.Send(this, Engine.Awake);
			}
			if (!on && selfEnabled && go.activeInHierarchy && !destroyed)
			{
				on = true;
				Engine.Send(this, Engine.OnEnable);
			}
		}

		/// <summary>OnDisable if enabled; a MonoBehaviour's coroutines stop.</summary>
		internal void Deactivate()
		{
			if (on)
			{
				on = false;
				Engine.Send(this, Engine.OnDisable);
			}
			if (this is MonoBehaviour m) Engine.StopCoroutines(m);
		}

		/// <summary>OnDestroy (after Awake) and the end of the component.</summary>
		internal void Kill()
		{
			if (awoken) Engine.Send(this, Engine.OnDestroy);
			destroyed = true;
			Engine.invokes.RemoveAll(i => i.owner == this);
		}
	}

	/// <summary>A component that can be enabled and disabled.</summary>
	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		internal override bool selfEnabled { get { return enabledFlag; } }

		/// <summary>Disabled behaviours get no Update, FixedUpdate or OnGUI; switching sends OnEnable/OnDisable.</summary>
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (held || !awoken || destroyed || !go.activeInHierarchy) return;
				if (value) Activate();
				else if (on)
				{
					on = false;
					Engine.Send(this, Engine.OnDisable);
				}
			}
		}

		public bool isActiveAndEnabled { get { return on; } }
	}

	/// <summary>Base of the game's scripts: coroutines and invokes.</summary>
	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine up to its first yield now, then once per frame as its yields allow.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(routine, this);
			Engine.coroutines.Add(c);
			Engine.Step(c);
			return c;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in Engine.coroutines)
				if (c.owner == this && c.routine == routine) c.done = true;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null) routine.done = true;
		}

		/// <summary>Calls the parameterless method of that name after time seconds.</summary>
		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Invocation(this, methodName, time, -1)); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invokes.Add(new Invocation(this, methodName, time, repeatRate)); }

		public bool IsInvoking(string methodName) { return Engine.invokes.Exists(i => i.owner == this && i.name == methodName && !i.done); }

		/// <summary>Cancels every pending invoke of this behaviour.</summary>
		public void CancelInvoke()
		{
			foreach (Invocation i in Engine.invokes)
				if (i.owner == this) i.done = true;
		}
	}
}
