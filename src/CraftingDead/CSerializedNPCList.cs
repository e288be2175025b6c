namespace CraftingDead
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Every living NPC, for the "NPC" file.
	/// </summary>
	[Serializable]
	public class CSerializedNPCList : IJsonSerialized
	{
		public List<CSerializedNPC> npcs;

		public CSerializedNPCList(List<CSerializedNPC> pNpcs)
		{
			this.npcs = pNpcs;
		}
	}
}
