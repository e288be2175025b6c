namespace CraftingDead
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Every living NPC, for the "NPC" file.
	/// </summary>
	[Serializable]
	public class SerializedNp : IJsonSerialized
	{
		public List<CSerializedNPC> npcs;

		public SerializedNp(List<CSerializedNPC> pNpcs)
		{
			this.npcs = pNpcs;
		}
	}
}
