namespace CraftingDead
{
	/// <summary>
	/// Marks a class that CStorage writes to a save file as JSON.
	/// </summary>
	public interface IJsonSerialized
	{
	}
}
