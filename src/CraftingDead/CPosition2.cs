namespace CraftingDead
{
	using System;

	using UnityEngine;

	/// <summary>
	/// Integer pair: a tile of the block atlas (x, y) or a column of the map (x, z).
	/// </summary>
	[Serializable]
	public struct CPosition2 : IEquatable<CPosition2>
	{
		#region Public fields
		public int x;

		public int y;
		#endregion

		#region Constructors
		public CPosition2(int pX, int pY)
		{
			this.x = pX;
			this.y = pY;
		}
		#endregion

		#region Public methods
		/// <summary>
		/// The map column as a world point (x, 0, y).
		/// </summary>
		public Vector3 ToVector3()
		{
			return new Vector3(this.x, 0, this.y);
		}

		public bool Equals(CPosition2 pOther)
		{
			return this.x == pOther.x && this.y == pOther.y;
		}

		public override bool Equals(object pOther)
		{
			return pOther is CPosition2 && this.Equals((CPosition2) pOther);
		}

		public override int GetHashCode()
		{
			return this.x * 7919 + this.y;
		}
		#endregion
	}
}
