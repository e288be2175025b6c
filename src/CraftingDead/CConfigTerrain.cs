namespace CraftingDead
{
	/// <summary>
	/// Terrain settings.
	/// </summary>
	public static class CConfigTerrain
	{
		/// <summary>
		/// Diamond is hilly terrain from the diamond-square grid; Plain is flat.
		/// </summary>
		public enum ETerrainType
		{
			Diamond,
			Plain
		}
	}
}
