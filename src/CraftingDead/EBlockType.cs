namespace CraftingDead
{
	/// <summary>
	/// Every kind of block and tool. Empty (zero) marks a free bottom-bar slot; None means no kind.
	/// </summary>
	public enum EBlockType
	{
		Empty = 0,
		None,
		Stones,
		Ground,
		HalfStone,
		StairStone,
		StairBigOak,
		Leafs1,
		Leafs2,
		Leafs3,
		Grass,
		Oak,
		BigOak,
		Birch,
		TreeJungle,
		Spruce,
		DarkMaterial,
		Sapphire,
		Smaragd,
		Gold,
		Lava,
		RedBrick,
		GreyBrick,
		Clay,
		Bookshelf,
		Melon,
		PlankBigOak,
		PlankBirch,
		PlankJungle,
		PlankOak,
		PlankSpruce,
		Hammer,
		PickAxe,
		Shovel,
		Axe,
		Deadbush,
		SaplingOak,
		WheatStage4,
		WheatStage6,
		WheatStage7,
		MushroomBrown,
		MushroomRed
	}
}
