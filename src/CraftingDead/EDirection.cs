namespace CraftingDead
{
	/// <summary>
	/// Side of a block and facing of a placed block; Front is the default facing.
	/// </summary>
	public enum EDirection
	{
		Front,
		Back,
		Left,
		Right,
		Up,
		Down
	}
}
