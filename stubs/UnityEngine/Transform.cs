// Stand-in for UnityEngine.Transform and RectTransform (Unity engine): plain, headless hierarchy and placement.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Position, rotation and scale of a GameObject, and its place in the hierarchy.</summary>
	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }

		Quaternion rotationL = Quaternion.identity;

		/// <summary>Kept at unit length, as the engine keeps it (CFPSTouchController hands in one with w = 1).</summary>
		public Quaternion localRotation
		{
			get { return rotationL; }
			set
			{
				float m = (float)System.Math.Sqrt(value.x * value.x + value.y * value.y + value.z * value.z + value.w * value.w);
				rotationL = new Quaternion(value.x / m, value.y / m, value.z / m, value.w / m);
			}
		}

		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
			set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } }

		/// <summary>World scale, ignoring rotation.</summary>
		public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 right { get { return rotation * Vector3.right; } }

		public Transform parent { get { return parentT; } set { SetParent(value); } }

		public Transform root { get { return parentT == null ? this : parentT.root; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform parent) { SetParent(parent, true); }

		/// <summary>Moves under parent (null: the scene root), keeping the world placement or the local one.</summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			bool was = go.activeInHierarchy;
			Vector3 p = position, s = lossyScale;
			Quaternion r = rotation;
			parentT?.children.Remove(this);
			parentT = null;
			if (parent != null) Attach(parent);
			if (worldPositionStays)
			{
				position = p;
				rotation = r;
				Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
				localScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
			}
			if (was != go.activeInHierarchy) GameObject.Propagate(go, !was);
		}

		internal void Attach(Transform pParent)
		{
			parentT = pParent;
			pParent.children.Add(this);
		}

		internal virtual void CopyFrom(Transform pSrc)
		{
			localPosition = pSrc.localPosition;
			localRotation = pSrc.localRotation;
			localScale = pSrc.localScale;
		}

		/// <summary>Turns by Euler angles in local space.</summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }

		/// <summary>Points forward at the world position, up towards world up.</summary>
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, Vector3.up);
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		internal Vector3 TransformPoint(Vector3 position)
		{
			Vector3 p = localRotation * Vector3.Scale(localScale, position) + localPosition;
			return parentT == null ? p : parentT.TransformPoint(p);
		}

		internal Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(localRotation) * ((parentT == null ? position : parentT.InverseTransformPoint(position)) - localPosition);
			return new Vector3(Div(p.x, localScale.x), Div(p.y, localScale.y), Div(p.z, localScale.z));
		}

		static float Div(float a, float b) { return b == 0 ? a : a / b; }
	}

	/// <summary>A UI transform: a size, and a position relative to its parent.</summary>
	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }

		/// <summary>The local x and y.</summary>
		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		internal override void CopyFrom(Transform pSrc)
		{
			base.CopyFrom(pSrc);
			sizeDelta = ((RectTransform)pSrc).sizeDelta;
		}
	}
}
