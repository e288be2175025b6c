// Stand-in for UnityEngine physics (Physics, Collider, BoxCollider, MeshCollider, CharacterController, Rigidbody, RaycastHit, LayerMask): plain, headless.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Raycasts and overlaps against every enabled collider of an active object, and rigidbody gravity.</summary>
	public class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public const int AllLayers = ~0;
		/// <summary>Gravity along y, in units per second squared.</summary>
		internal const float gravity = -9.81f;

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
			=> Cast(origin, direction, maxDistance, layerMask, true, null, out _);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
			=> Cast(origin, direction, maxDistance, layerMask, true, null, out hitInfo);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
			=> Cast(ray.origin, ray.direction, maxDistance, layerMask, true, null, out hitInfo);

		/// <summary>Colliders whose box (for a mesh: the box of one of its triangles) meets the sphere.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Collider.all)
				if (c.Live(layerMask) && c.Meets(position, radius)) found.Add(c);
			return found.ToArray();
		}

		/// <summary>Nearest hit along the ray among pAmong (default: all colliders), skipping pSkip and, unless pTriggers, triggers.</summary>
		internal static bool Cast(Vector3 pOrigin, Vector3 pDirection, float pMax, int pMask, bool pTriggers, Collider pSkip, out RaycastHit pHit, List<Collider> pAmong = null)
		{
			pHit = new RaycastHit { distance = pMax };
			Vector3 d = pDirection.normalized;
			if (d == Vector3.zero) return false;
			bool any = false;
			foreach (Collider c in pAmong ?? Collider.all)
				if (!ReferenceEquals(c, pSkip) && (pTriggers || !c.isTrigger) && c.Live(pMask) && c.Cast(pOrigin, d, ref pHit)) any = true;
			return any;
		}

		/// <summary>Live solid colliders but pSkip whose box meets the box pMin..pMax.</summary>
		internal static List<Collider> Near(Vector3 pMin, Vector3 pMax, Collider pSkip)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Collider.all)
				if (!ReferenceEquals(c, pSkip) && !c.isTrigger && c.Live(AllLayers))
				{
					c.GetBox(out Vector3 a, out Vector3 b);
					if (a.x <= pMax.x && b.x >= pMin.x && a.y <= pMax.y && b.y >= pMin.y && a.z <= pMax.z && b.z >= pMin.z) found.Add(c);
				}
			return found;
		}

		/// <summary>Slab test of a ray against a box; pT is the entry distance. A ray starting inside gives pInside.</summary>
		internal static bool RayBox(Vector3 o, Vector3 d, Vector3 min, Vector3 max, float pMax, out float pT, out int pAxis, out bool pInside)
		{
			float tmin = 0, tmax = pMax;
			pAxis = -1;
			bool met = Slab(o.x, d.x, min.x, max.x, 0, ref tmin, ref tmax, ref pAxis) && Slab(o.y, d.y, min.y, max.y, 1, ref tmin, ref tmax, ref pAxis)
				&& Slab(o.z, d.z, min.z, max.z, 2, ref tmin, ref tmax, ref pAxis);
			pT = tmin;
			pInside = pAxis < 0;
			return met;
		}

		static bool Slab(float o, float d, float min, float max, int pAxis, ref float tmin, ref float tmax, ref int pEntry)
		{
			if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
			float a = (min - o) / d, b = (max - o) / d;
			if (a > b) { float s = a; a = b; b = s; }
			if (a >= tmin) { tmin = a; pEntry = pAxis; }
			if (b < tmax) tmax = b;
			return tmin <= tmax;
		}

		/// <summary>Squared distance from a point to a box.</summary>
		internal static float SqrDistance(Vector3 p, Vector3 min, Vector3 max)
		{
			float x = Gap(p.x, min.x, max.x), y = Gap(p.y, min.y, max.y), z = Gap(p.z, min.z, max.z);
			return x * x + y * y + z * z;
		}

		static float Gap(float p, float min, float max) => p < min ? min - p : p > max ? p - max : 0;

		/// <summary>Rigidbodies with gravity fall and rest on the collider below (once a frame).</summary>
		internal static void Step()
		{
			Collider.all.RemoveAll(c => c == null);
			Rigidbody.all.RemoveAll(r => r == null);
			foreach (Rigidbody r in Rigidbody.all.ToArray())
				if (r != null && r.useGravity && r.gameObject.activeInHierarchy) r.Fall(Time.fixedDeltaTime);
		}

		/// <summary>Height of the highest solid surface under the points, searched from pTop down to pBottom.</summary>
		internal static float Ground(Vector3[] pPoints, float pTop, float pBottom, Collider pSkip, List<Collider> pAmong = null)
		{
			float ground = float.NegativeInfinity;
			foreach (Vector3 p in pPoints)
				if (Cast(new Vector3(p.x, pTop, p.z), Vector3.down, pTop - pBottom, AllLayers, false, pSkip, out RaycastHit hit, pAmong))
					ground = Math.Max(ground, hit.point.y);
			return ground;
		}
	}

	/// <summary>What a ray hit.</summary>
	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
		public Transform transform => collider != null ? collider.transform : null;
	}

	/// <summary>Layer names of the project settings.</summary>
	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Buildable Object", "NPC", "Sprite" };

		/// <summary>Index of the named layer, or -1.</summary>
		public static int NameToLayer(string layerName) => layerName == null ? -1 : Array.IndexOf(names, layerName);
	}

	public enum CollisionFlags { None = 0, Sides = 1, Below = 4 }

	public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }

	/// <summary>A collider: its world box is axis-aligned; every collider registers itself when made.</summary>
	public class Collider : Component
	{
		internal static readonly List<Collider> all = new List<Collider>();

		public Collider() { if (Engine.templating == 0) all.Add(this); }

		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		/// <summary>Not destroyed, enabled, on an active object and in the layer mask.</summary>
		internal bool Live(int pMask) => !destroyed && enabled && (pMask & (1 << go.layer)) != 0 && go.activeInHierarchy;

		/// <summary>World-space axis-aligned box.</summary>
		internal virtual void GetBox(out Vector3 min, out Vector3 max) { min = max = transform.position; }

		/// <summary>Ray (unit direction) against this collider; updates pHit when nearer than pHit.distance.</summary>
		internal virtual bool Cast(Vector3 o, Vector3 d, ref RaycastHit pHit)
		{
			GetBox(out Vector3 min, out Vector3 max);
			if (!Physics.RayBox(o, d, min, max, pHit.distance, out float t, out int axis, out bool inside) || inside) return false;
			Vector3 n = Vector3.zero;
			n[axis] = d[axis] > 0 ? -1 : 1;
			pHit = new RaycastHit { point = o + d * t, normal = n, distance = t, collider = this };
			return true;
		}

		internal virtual bool Meets(Vector3 c, float r)
		{
			GetBox(out Vector3 min, out Vector3 max);
			return Physics.SqrDistance(c, min, max) <= r * r;
		}
	}

	/// <summary>A box: center and size in local space, axis-aligned after position and scale.</summary>
	public sealed class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		internal override void GetBox(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale, p = transform.position, c = center, z = size;
			float hx = Math.Abs(z.x * s.x) / 2, hy = Math.Abs(z.y * s.y) / 2, hz = Math.Abs(z.z * s.z) / 2;
			float cx = p.x + c.x * s.x, cy = p.y + c.y * s.y, cz = p.z + c.z * s.z;
			min = new Vector3(cx - hx, cy - hy, cz - hz);
			max = new Vector3(cx + hx, cy + hy, cz + hz);
		}
	}

	/// <summary>The triangles of sharedMesh, placed by position and scale; rays hit their front faces only.</summary>
	public sealed class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }

		internal override void GetBox(out Vector3 min, out Vector3 max)
		{
			Vector3 p = transform.position, s = transform.lossyScale;
			if (sharedMesh == null) { min = max = p; return; }
			sharedMesh.GetBounds(out Vector3 a, out Vector3 b);
			a = Vector3.Scale(a, s) + p;
			b = Vector3.Scale(b, s) + p;
			min = new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
			max = new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));
		}

		internal override bool Cast(Vector3 o, Vector3 d, ref RaycastHit pHit)
		{
			if (sharedMesh == null || sharedMesh.triangles.Length == 0) return false;
			GetBox(out Vector3 min, out Vector3 max);
			if (!Physics.RayBox(o, d, min, max, pHit.distance, out _, out _, out _)) return false;
			// the ray in mesh space keeps the same distance parameter
			Vector3 p = transform.position, s = transform.lossyScale;
			Vector3 lo = new Vector3((o.x - p.x) / s.x, (o.y - p.y) / s.y, (o.z - p.z) / s.z), ld = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
			Vector3[] v = sharedMesh.vertices;
			int[] tri = sharedMesh.triangles;
			float best = pHit.distance;
			int found = -1;
			float ox = lo.x, oy = lo.y, oz = lo.z, dx = ld.x, dy = ld.y, dz = ld.z;
			for (int i = 0; i + 2 < tri.Length; i += 3)
			{
				// Moller-Trumbore, front faces only (written out: this loop is hot)
				Vector3 a = v[tri[i]], b = v[tri[i + 1]], c = v[tri[i + 2]];
				float e1x = b.x - a.x, e1y = b.y - a.y, e1z = b.z - a.z, e2x = c.x - a.x, e2y = c.y - a.y, e2z = c.z - a.z;
				float px = dy * e2z - dz * e2y, py = dz * e2x - dx * e2z, pz = dx * e2y - dy * e2x;
				float det = e1x * px + e1y * py + e1z * pz;
				if (det <= 1e-12f) continue;
				float tx = ox - a.x, ty = oy - a.y, tz = oz - a.z;
				float u = (tx * px + ty * py + tz * pz) / det;
				if (u < 0 || u > 1) continue;
				float qx = ty * e1z - tz * e1y, qy = tz * e1x - tx * e1z, qz = tx * e1y - ty * e1x;
				float w = (dx * qx + dy * qy + dz * qz) / det;
				if (w < 0 || u + w > 1) continue;
				float t = (e2x * qx + e2y * qy + e2z * qz) / det;
				if (t < 0 || t > best) continue;
				best = t;
				found = i;
			}
			if (found < 0) return false;
			Vector3 n = Vector3.Cross(v[tri[found + 1]] - v[tri[found]], v[tri[found + 2]] - v[tri[found]]);
			n = new Vector3(n.x / s.x, n.y / s.y, n.z / s.z).normalized;
			pHit = new RaycastHit { point = o + d * best, normal = n, distance = best, collider = this };
			return true;
		}

		internal override bool Meets(Vector3 c, float r)
		{
			if (sharedMesh == null || sharedMesh.triangles.Length == 0) return false;
			GetBox(out Vector3 min, out Vector3 max);
			if (Physics.SqrDistance(c, min, max) > r * r) return false;
			Vector3 p = transform.position, s = transform.lossyScale;
			Vector3[] v = sharedMesh.vertices;
			int[] tri = sharedMesh.triangles;
			for (int i = 0; i + 2 < tri.Length; i += 3)
			{
				Vector3 a = Vector3.Scale(v[tri[i]], s) + p, b = Vector3.Scale(v[tri[i + 1]], s) + p, e = Vector3.Scale(v[tri[i + 2]], s) + p;
				min = new Vector3(Math.Min(a.x, Math.Min(b.x, e.x)), Math.Min(a.y, Math.Min(b.y, e.y)), Math.Min(a.z, Math.Min(b.z, e.z)));
				max = new Vector3(Math.Max(a.x, Math.Max(b.x, e.x)), Math.Max(a.y, Math.Max(b.y, e.y)), Math.Max(a.z, Math.Max(b.z, e.z)));
				if (Physics.SqrDistance(c, min, max) <= r * r) return true;
			}
			return false;
		}
	}

	/// <summary>An upright box of radius and height around position + center, moved by Move.</summary>
	public sealed class CharacterController : Collider
	{
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public Vector3 center { get; set; }
		public float stepOffset { get; set; } = 0.3f;
		/// <summary>Whether the last Move ended on the collider below.</summary>
		public bool isGrounded { get; private set; }

		internal override void GetBox(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.position + center, h = new Vector3(radius, height / 2, radius);
			min = c - h;
			max = c + h;
		}

		/// <summary>Moves by motion: a sideways move into a solid collider is dropped, a downward one stops on the collider below.</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			CollisionFlags flags = CollisionFlags.None;
			GetBox(out Vector3 min, out Vector3 max);
			Vector3 c = (min + max) / 2, side = new Vector3(motion.x, 0, motion.z);
			float len = side.magnitude;
			Vector3 reach = new Vector3(len + radius, 0, len + radius);
			List<Collider> near = Physics.Near(min - reach + new Vector3(0, Math.Min(motion.y, 0), 0), max + reach, this);
			if (len > 0 && (Physics.Cast(new Vector3(c.x, min.y + stepOffset + 0.01f, c.z), side, len + radius, Physics.AllLayers, false, this, out _, near)
				|| Physics.Cast(new Vector3(c.x, max.y - 0.01f, c.z), side, len + radius, Physics.AllLayers, false, this, out _, near)))
			{
				side = Vector3.zero;
				flags |= CollisionFlags.Sides;
			}
			c += side;
			isGrounded = false;
			if (motion.y < 0)
			{
				float r = radius * 0.9f;
				Vector3[] feet = { c, new Vector3(c.x - r, 0, c.z - r), new Vector3(c.x + r, 0, c.z - r), new Vector3(c.x - r, 0, c.z + r), new Vector3(c.x + r, 0, c.z + r) };
				float ground = Physics.Ground(feet, min.y + stepOffset, min.y + motion.y, this, near);
				if (ground >= min.y + motion.y)
				{
					motion.y = ground - min.y;
					isGrounded = true;
					flags |= CollisionFlags.Below;
				}
			}
			transform.position += side + new Vector3(0, motion.y, 0);
			return flags;
		}
	}

	/// <summary>A body: position moves the object; with useGravity it falls and rests on the collider below.</summary>
	public sealed class Rigidbody : Component
	{
		internal static readonly List<Rigidbody> all = new List<Rigidbody>();
		float fallSpeed;

		public Rigidbody() { if (Engine.templating == 0) all.Add(this); }

		public Vector3 position { get => transform.position; set => transform.position = value; }
		public bool useGravity { get; set; } = true;
		public bool freezeRotation { get; set; }
		public RigidbodyConstraints constraints { get; set; }

		internal void Fall(float dt)
		{
			Collider own = GetComponent<Collider>();
			Vector3 min = position, max = position;
			if (own != null) own.GetBox(out min, out max);
			fallSpeed += Physics.gravity * dt;
			float dy = fallSpeed * dt;
			float ground = Physics.Ground(new[] { (min + max) / 2 }, min.y + 0.3f, min.y + dy, own);
			if (ground >= min.y + dy)
			{
				dy = ground - min.y;
				fallSpeed = 0;
			}
			position += new Vector3(0, dy, 0);
		}
	}
}
