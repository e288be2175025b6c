namespace CraftingDead
{
	/// <summary>
	/// Kind of an NPC; the value is the index of its prefab in CNpcManager's prefab list.
	/// </summary>
	public enum ENpcType
	{
		Zombie,
		Animal
	}
}
