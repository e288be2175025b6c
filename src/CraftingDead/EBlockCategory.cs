namespace CraftingDead
{
	using System;

	/// <summary>
	/// Kind of an inventory item; flags, so a mask may take several kinds. The upper-case names
	/// are the block table's names for the same kinds.
	/// </summary>
	[Flags]
	public enum EBlockCategory
	{
		None = 0,
		Block = 1,
		Weapon = 2,
		Sprite = 4,
		HalfBlock = 8,
		DEFAULT = Block,
		HAND = Weapon,
		DIAGONAL = Sprite,
		A32 = HalfBlock
	}
}
