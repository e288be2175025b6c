namespace CraftingDead
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Game rules that are not part of a block's data.
	/// </summary>
	public static class CConfigGame
	{
		/// <summary>
		/// The player's bare-hand damage and the start inventory and bottom bar of each game mode.
		/// </summary>
		public static class Player
		{
			/// <summary>
			/// Damage of a hit with nothing or a block in the hand: 1 to every material.
			/// </summary>
			public static readonly DamageInfo C_HAND_DAMAGE_INFO = new DamageInfo(1, 1, 1, 1, 0.05f);

			/// <summary>
			/// Survival starts with nothing: no items and eight free bottom-bar slots.
			/// </summary>
			public static class SurvivalMode
			{
				public static Dictionary<EBlockType, SInventoryItem> inventoryItems = new Dictionary<EBlockType, SInventoryItem>();

				public static EBlockType[] backpackItems = new EBlockType[8];
			}

			/// <summary>
			/// Creative holds one of every kind that can be placed (every kind but the tools);
			/// counts never change in this mode.
			/// </summary>
			public static class CreativeMode
			{
				public static Dictionary<EBlockType, SInventoryItem> inventoryItems = AllPlaceableKinds();

				public static EBlockType[] backpackItems =
				{
					EBlockType.Stones, EBlockType.Ground, EBlockType.Grass, EBlockType.Oak,
					EBlockType.PlankOak, EBlockType.Leafs1, EBlockType.RedBrick, EBlockType.StairStone
				};
			}

			/// <summary>
			/// The editor starts as creative does.
			/// </summary>
			public static class EditorMode
			{
				public static Dictionary<EBlockType, SInventoryItem> inventoryItems = AllPlaceableKinds();

				public static EBlockType[] backpackItems = CreativeMode.backpackItems;
			}

			private static Dictionary<EBlockType, SInventoryItem> AllPlaceableKinds()
			{
				var items = new Dictionary<EBlockType, SInventoryItem>();
				foreach (EBlockType type in Enum.GetValues(typeof(EBlockType)))
				{
					if (CConfigBlocks.GetBlockData(type) != null && CConfigBlocks.GetBlockCategory(type) != EBlockCategory.Weapon)
					{
						items.Add(type, new SInventoryItem(1));
					}
				}

				return items;
			}
		}
	}
}
