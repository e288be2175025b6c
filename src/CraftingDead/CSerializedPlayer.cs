namespace CraftingDead
{
	using System;

	using UnityEngine;

	/// <summary>
	/// The player's place, health, inventory and bottom bar for the "player" file; the inventory
	/// is kept as parallel key and value arrays.
	/// </summary>
	[Serializable]
	public class CSerializedPlayer : IJsonSerialized
	{
		public Vector3 position;

		public Quaternion rotation;

		public Quaternion cameraRotation;

		public int health;

		public int armor;

		public EBlockType[] inventoryItemsKeys;

		public SInventoryItem[] inventoryItemsValues;

		public EBlockType[] backpackItems;

		public int backpackSelectedIndex;
	}
}
