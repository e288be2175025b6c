namespace CraftingDead
{
	using System;

	using UnityEngine;

	/// <summary>
	/// One NPC in the "NPC" file.
	/// </summary>
	[Serializable]
	public class CSerializedNPC
	{
		public ENpcType type;

		public Vector3 position;

		public Quaternion rotation;

		public CNpcBase.EMovingState state;

		public int health;

		public int armor;
	}
}
