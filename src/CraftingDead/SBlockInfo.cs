namespace CraftingDead
{
	using System;

	/// <summary>
	/// A stored block: its kind and facing.
	/// </summary>
	[Serializable]
	public struct SBlockInfo
	{
		/// <summary>
		/// Kind of the block.
		/// </summary>
		public EBlockType t;

		/// <summary>
		/// Facing of the block.
		/// </summary>
		public EDirection f;
	}
}
