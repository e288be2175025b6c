namespace CraftingDead
{
	using SolvoTix;

	/// <summary>
	/// Debug switches, read from Resources/WelsarioGames/CConfigDebug; all off in a normal game.
	/// </summary>
	public class CConfigDebug : AutoSerializedAsset<CConfigDebug>
	{
		#region Public fields
		/// <summary>
		/// Skips the first-start help.
		/// </summary>
		public bool noShowHelp;

		/// <summary>
		/// Writes save files at once on the main thread.
		/// </summary>
		public bool noAsyncSaving;

		/// <summary>
		/// A new world gets no terrain.
		/// </summary>
		public bool noGenerateWorld;

		/// <summary>
		/// A new world gets no trees.
		/// </summary>
		public bool noGenerateTrees;

		/// <summary>
		/// Days and nights pass quickly.
		/// </summary>
		public bool quickDay;

		/// <summary>
		/// The player flies.
		/// </summary>
		public bool flying;

		/// <summary>
		/// The player takes no damage.
		/// </summary>
		public bool immortality;

		/// <summary>
		/// No ads are shown.
		/// </summary>
		public bool noShowAds;

		/// <summary>
		/// No enemies are spawned.
		/// </summary>
		public bool noGenerateEnemies;

		/// <summary>
		/// Input as on a mobile device (touch controls).
		/// </summary>
		public bool mobileMode;
		#endregion
	}
}
