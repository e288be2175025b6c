namespace CraftingDead
{
	using System;

	/// <summary>
	/// One chunk's blocks for its chunk file: chunk-local positions in k and the block at the same
	/// index in v.
	/// </summary>
	[Serializable]
	public class CSerializedChunk : IJsonSerialized
	{
		public CPosition3[] k;

		public SBlockInfo[] v;
	}
}
