// Stand-in for UnityEngine.Object (Unity engine): plain, headless; fake null after Destroy, Instantiate as a deep clone.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Editor visibility flags; kept, never acted on.</summary>
	[Flags]
	public enum HideFlags { None = 0 }

	/// <summary>Base of every engine object.</summary>
	public class Object
	{
		static int lastId;
		readonly int id = ++lastId;
		string objName = "";
		/// <summary>True once destroyed at the end of a frame: the object then equals null.</summary>
		internal bool destroyed;
		/// <summary>True once Destroy was called on it.</summary>
		internal bool doomed;

		/// <summary>A component's name is its GameObject's name.</summary>
		public string name
		{
			get { return this is Component c && c.go != null ? c.go.name : objName; }
			set { if (this is Component c && c.go != null) c.go.name = value; else objName = value; }
		}

		public HideFlags hideFlags { get; set; }

		public int GetInstanceID() { return id; }

		public static bool operator ==(Object x, Object y)
		{
			if ((object)x == null) return (object)y == null || y.destroyed;
			if ((object)y == null) return x.destroyed;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		/// <summary>False for null and for destroyed objects.</summary>
		public static implicit operator bool(Object exists) { return exists != null; }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

		public override int GetHashCode() { return id; }

		/// <summary>Destroys the object (a GameObject with its children, or one component) at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if ((object)obj == null || obj.destroyed || obj.doomed) return;
			obj.doomed = true;
			Engine.toDestroy.Add(obj);
		}

		/// <summary>Keeps the object's root GameObject through scene loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.go;
			if (g != null) g.transform.root.go.kept = true;
		}

		/// <summary>Active scene objects of the type (GameObjects or components), in creation order.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			if (type.IsAssignableFrom(typeof(GameObject)))
				foreach (GameObject g in Engine.objects)
					if (!g.destroyed && g.activeInHierarchy) found.Add(g);
			foreach (Component c in Engine.components)
				if (!c.destroyed && type.IsInstanceOfType(c) && c.go.activeInHierarchy) found.Add(c);
			return found.ToArray();
		}

		public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, false, Vector3.zero, Quaternion.identity); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, true, position, rotation); }

		#region Cloning

		/// <summary>
		/// Deep-clones the GameObject of original with its children, components and their serialized fields,
		/// remapping references inside the clone, then sends Awake/OnEnable.
		/// </summary>
		static Object Clone(Object original, bool pPlace, Vector3 pPosition, Quaternion pRotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).go;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> made = new List<Component>();
			GameObject dst = CloneTree(src, null, map, made);
			dst.name = src.name + " (Clone)";
			Transform t = dst.transform;
			t.localPosition = pPlace ? pPosition : src.transform.position;
			t.localRotation = pPlace ? pRotation : src.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component c && !(c is Transform))
				{
					CopyFields(c, pair.Value, map);
					if (c is Behaviour b) ((Behaviour)pair.Value).enabledFlag = b.enabledFlag;
				}
			foreach (Component c in made)
			{
				c.held = Engine.building > 0 || c.go.template;
				if (!c.held && c.go.activeInHierarchy) c.Activate();
			}
			return map[original];
		}

		static GameObject CloneTree(GameObject pSrc, Transform pParent, Dictionary<Object, Object> pMap, List<Component> pMade)
		{
			GameObject g = new GameObject(pSrc.name, pSrc.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
			g.layer = pSrc.layer;
			g.tag = pSrc.tag;
			g.activeSelf = pSrc.activeSelf;
			g.hideFlags = pSrc.hideFlags;
			pMap[pSrc] = g;
			pMap[pSrc.transform] = g.transform;
			g.transform.CopyFrom(pSrc.transform);
			if (pParent != null) g.transform.Attach(pParent);
			foreach (Component c in pSrc.components)
				if (!(c is Transform) && !c.destroyed)
				{
					Component n = g.Attach(c.GetType(), true);
					pMap[c] = n;
					pMade.Add(n);
				}
			foreach (Transform child in pSrc.transform.children.ToArray())
				CloneTree(child.go, g.transform, pMap, pMade);
			return g;
		}

		/// <summary>Copies the serialized fields (every field of stand-in types).</summary>
		static void CopyFields(object pSrc, object pDst, Dictionary<Object, Object> pMap)
		{
			foreach (System.Reflection.FieldInfo f in JsonUtility.Fields(pSrc.GetType()))
				if (f.DeclaringType.Assembly == typeof(Object).Assembly || JsonUtility.Serialized(f, false))
					f.SetValue(pDst, CloneValue(f.GetValue(pSrc), pMap));
		}

		static object CloneValue(object v, Dictionary<Object, Object> pMap)
		{
			if (v == null) return null;
			if (v is Object o) return pMap.TryGetValue(o, out Object m) ? m : o;
			if (v is Delegate d)
			{
				Delegate r = null;
				foreach (Delegate x in d.GetInvocationList())
					r = Delegate.Combine(r, x.Target is Object target && pMap.TryGetValue(target, out Object to) ? Delegate.CreateDelegate(x.GetType(), to, x.Method) : x);
				return r;
			}
			Type t = v.GetType();
			if (t.IsValueType || t == typeof(string)) return v;
			if (v is Array a)
			{
				Array c = (Array)a.Clone();
				for (int i = 0; i < c.Length; i++) c.SetValue(CloneValue(a.GetValue(i), pMap), i);
				return c;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)v) l.Add(CloneValue(x, pMap));
				return l;
			}
			if (!JsonUtility.SerializableType(t, false)) return v;
			object n;
			try { n = Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
			CopyFields(v, n, pMap);
			return n;
		}

		#endregion
	}
}
