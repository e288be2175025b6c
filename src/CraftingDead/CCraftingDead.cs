namespace CraftingDead
{
	using SolvoTix;

	using UnityEngine;
	using UnityEngine.SceneManagement;

	/// <summary>
	/// The game session that outlives scene loads: the chosen world and mode, the save storage,
	/// and the options kept in PlayerPrefs.
	/// </summary>
	public class CCraftingDead : MonoSingletonPersistent<CCraftingDead>
	{
		#region Enums
		public enum EGameMode
		{
			SurvivalMode,
			CreativeMode,
			EditorMode
		}
		#endregion

		#region Properties
		public EGameMode gameMode { get; private set; }

		public string worldName { get; private set; }

		public int worldSize { get; private set; }

		/// <summary>
		/// True: the game scene loads the save named worldName; false: it makes a new world.
		/// </summary>
		public bool loadAtStartup { get; private set; }

		public CStorage storage { get; private set; }

		/// <summary>
		/// Far clip distance of the camera in metres.
		/// </summary>
		public int renderDistance { get; private set; }

		public float sensitivity { get; private set; }

		public bool firstStartHelpShown { get; private set; }
		#endregion

		#region Methods
		protected override void Awake()
		{
			base.Awake();

			this.storage = new CStorage();
			this.renderDistance = PlayerPrefs.GetInt("renderDistance", 50);
			this.sensitivity = PlayerPrefs.GetFloat("sensitivity", 5f);
			this.firstStartHelpShown = PlayerPrefs.GetInt("firstStartHelpShown", 0) == 1;
		}

		/// <summary>
		/// Chooses a new world to be made when the game scene loads.
		/// </summary>
		public void SetNewGame(EGameMode pGameMode, string pWorldName, int pWorldSize)
		{
			this.gameMode = pGameMode;
			this.worldName = pWorldName;
			this.worldSize = pWorldSize;
			this.loadAtStartup = false;
		}

		/// <summary>
		/// Chooses a saved world to be loaded when the game scene loads.
		/// </summary>
		public void LoadGame(string pWorldName)
		{
			this.worldName = pWorldName;
			this.loadAtStartup = true;
		}

		/// <summary>
		/// Takes the mode of a loaded save.
		/// </summary>
		public void OnGameLoaded(EGameMode pGameMode)
		{
			this.gameMode = pGameMode;
		}

		public void LoadGameScene()
		{
			SceneManager.LoadScene("Game");
		}

		public void LoadMainMenuScene()
		{
			SceneManager.LoadScene("MainMenu");
		}

		/// <summary>
		/// Keeps the distance; with pApplyNow the main camera takes it at once.
		/// </summary>
		public void SetRenderDistance(float pRenderDistance, bool pApplyNow)
		{
			this.renderDistance = Mathf.RoundToInt(pRenderDistance);
			PlayerPrefs.SetInt("renderDistance", this.renderDistance);
			if (pApplyNow)
			{
				Camera.main.farClipPlane = this.renderDistance;
			}
		}

		public void SetSensitivity(float pSensitivity)
		{
			this.sensitivity = pSensitivity;
			PlayerPrefs.SetFloat("sensitivity", pSensitivity);
		}

		/// <summary>
		/// The first-start help is not offered again.
		/// </summary>
		public void SetFirstStartHelpShown()
		{
			this.firstStartHelpShown = true;
			PlayerPrefs.SetInt("firstStartHelpShown", 1);
		}
		#endregion
	}
}
