/*
 * Integer block or chunk position that adds component-wise and compares and hashes on all three
 * axes, so it can serve as a dictionary key.
 */
namespace CraftingDead
{
	using System;

	using UnityEngine;

	/// <summary>
	/// Integer block or chunk position.
	/// </summary>
	[Serializable]
	public struct CPosition3 : IEquatable<CPosition3>
	{
		#region Public fields
		public int x;

		public int y;

		public int z;
		#endregion

		#region Constructors
		public CPosition3(int pX, int pY, int pZ)
		{
			this.x = pX;
			this.y = pY;
			this.z = pZ;
		}

		/// <summary>
		/// Block centres sit on whole numbers, so each axis is rounded.
		/// </summary>
		public CPosition3(Vector3 pPosition)
			: this(Mathf.RoundToInt(pPosition.x), Mathf.RoundToInt(pPosition.y), Mathf.RoundToInt(pPosition.z))
		{
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Adds each axis separately; a chunk's origin plus a chunk-local position gives the world
		/// position.
		/// </summary>
		public static CPosition3 operator +(CPosition3 pA, CPosition3 pB)
		{
			return new CPosition3(pA.x + pB.x, pA.y + pB.y, pA.z + pB.z);
		}

		public Vector3 ToVector3()
		{
			return new Vector3(this.x, this.y, this.z);
		}

		public bool Equals(CPosition3 pOther)
		{
			return this.x == pOther.x && this.y == pOther.y && this.z == pOther.z;
		}

		public override bool Equals(object pOther)
		{
			// Null or any other boxed type gives false.
			return pOther is CPosition3 && this.Equals((CPosition3) pOther);
		}

		public override int GetHashCode()
		{
			// Example: (1, 2, 3) hashes to (1 * 7919 + 2) * 7919 + 3 = 62726402; large values wrap
			// around.
			return (this.x * 7919 + this.y) * 7919 + this.z;
		}
		#endregion
	}
}
