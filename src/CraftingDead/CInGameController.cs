/*
 * Scene singleton that holds references to the in-game managers and runs the level start-up. Start
 * launches a coroutine that pauses play and shows the loading screen, then loads the saved world
 * or generates a new one while passing progress to the screen. It then tells the world, player,
 * NPC and storage code that the world exists, hides the loading screen, and starts the day clock,
 * ads and autosave. SetPause is the single switch that freezes NPCs and both movement controllers,
 * and gameTime advances only while unpaused.
 */
using SolvoTix;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace CraftingDead
{
    public class CInGameController : MonoSingleton<CInGameController>
    {
        [SerializeField]
        private CUIInGameMenu hudMenu;

        [SerializeField]
        private CAutosaveController autosaveController;

        [SerializeField]
        private CUILoadingScreen loadingScreen;

        [Tooltip("Povinne. Reference na menu.")]
        public CInGameManager menuManager;
        [Tooltip("")]
        public CPlayerManager playerManager;
        [Tooltip("")]
        public CBottomBarManager bottomBar;
        [Tooltip("")]
        public CInventoryManager inventory;
        [Tooltip("")]
        public CWorld world;
        [Tooltip("")]
        public CHandPicker handPicker;
        [Tooltip("")]
        public CNpcManager npcManager;
        [Tooltip("")]
        public CFPSTouchController fpsTouchController;
        [Tooltip("")]
        public CGenerateLevel levelGenerator;
        [Tooltip("")]
        public CDayController dayController;
        [SerializeField]
        public CUICommercialBreak commercialBreakScreen;
        [Tooltip("")]
        public UnityStandardAssets.Characters.FirstPerson.FirstPersonController firstPersonController;
        [Tooltip("")]
        public CUIItemPickedManager uItemPickedManager;
        [Tooltip("")]
        public CSpriteCache spriteCache;

        public bool cursorShown { get; private set; }

        /// <summary>
        /// Locking hides the cursor and unlocking shows it; the getter reads only the lock state.
        /// </summary>
        public bool lockCursor
        {
            get
            {
                return Cursor.lockState == CursorLockMode.Locked;
            }

            set
            {
                Cursor.visible = !value;
                Cursor.lockState = value ? CursorLockMode.Locked : CursorLockMode.None;
            }
        }

        private bool isCtrlPressed
        {
            get
            {
                return Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl);
            }
        }

        public float gameTime { get; private set; }

        public bool paused { get; private set; }

        public CCraftingDead.EGameMode gameMode { get; private set; }

        private CCraftingDead craftingDead;

        /// <summary>
        /// Write-only trigger: assigning any value collects the block types of every chunk in the
        /// world and saves them under the world name. The assigned value itself is ignored.
        /// </summary>
        public bool savePOI
        {
            set
            {
                List<Dictionary<CPosition3, SBlockInfo>> chunksBlocks = new List<Dictionary<CPosition3, SBlockInfo>>();
                foreach (KeyValuePair<CPosition3, CChunk> item in this.world.chunks)
                {
                    chunksBlocks.Add(item.Value.GetBlocksType());
                }

                CSerializedPoi poi = new CSerializedPoi(chunksBlocks);
                this.craftingDead.storage.SavePOI(poi, this.world.worldName);
            }
        }

        protected override void Awake()
        {
            base.Awake();

            this.craftingDead = MonoSingletonPersistent<CCraftingDead>.Instance;

            // Copied from the persistent game object on wake; OnGameLoaded can replace it later.
            this.gameMode = this.craftingDead.gameMode;

            this.gameTime = 0;
            this.cursorShown = false;

        }

        void Start()
        {
            StartCoroutine(InitCoroutine());
        }

        private IEnumerator InitCoroutine()
        {
            // paused starts as false, so this call passes the SetPause guard and actually disables
            // NPCs and both controllers.
            this.SetPause(true);

            this.loadingScreen.Show();
            this.hudMenu.SetHud(false);

            // Lets one frame pass so the loading screen and hidden HUD take effect before loading
            // starts.
            yield return null;

            if (this.craftingDead.loadAtStartup)
            {
                // The loader is stepped by hand, one MoveNext per frame. Each Current must be a
                // boxed float, because unboxing any other type throws InvalidCastException.
                IEnumerator result = this.craftingDead.storage.LoadGame(craftingDead.worldName);
                while (result.MoveNext())
                {
                    this.loadingScreen.SetProgress((float)result.Current);
                    yield return null;
                }

                // Chunks that failed to load are handed to the level generator to fill.
                this.levelGenerator.FillChunks(this.craftingDead.storage.failedChunks);
            }
            else
            {
                this.playerManager.Init();

                IEnumerator result = levelGenerator.GenerateLevel();
                while (result.MoveNext())
                {
                    this.loadingScreen.SetProgress((float)result.Current);
                    yield return null;
                }

                UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetPlatform(AutoSerializedAsset<CConfigDebug>.Instance.mobileMode);
            }

            this.world.OnWorldGenerated();
            // Receives true for a freshly generated world and false for a loaded one.
            this.playerManager.OnWorldGenerated(!this.craftingDead.loadAtStartup);
            this.npcManager.OnWorldGenerated();

            if (this.craftingDead.loadAtStartup)
            {
                this.npcManager.IgnorePlayer(.5f);
            }
            else
            {
                this.npcManager.GenerateStartingNPCs();
                this.npcManager.IgnorePlayer(3f);
            }
            
            MonoSingletonPersistent<CCraftingDead>.GetInstance().storage.OnWorldGenerated(this.world.worldName);

            this.loadingScreen.Hide();
            this.hudMenu.SetHud(true);

            this.dayController.OnGameStarted();

            // While the first-start help menu is open, the game stays paused here.
            if (this.menuManager.GetActualMenu() != "FirstStartHelp")
            {
                this.SetPause(false);
            }

            MonoSingletonPersistent<CAdController>.GetInstance().StartDisplayingAds();
            this.autosaveController.StartTimer();
        }

        public void GoToMainMenu()
        {
            MonoSingletonPersistent<CCraftingDead>.Instance.LoadMainMenuScene();
        }

		void Update()
		{
            // Time spent paused, including loading, is not counted.
            if (!this.paused)
		    {
			    this.gameTime += Time.deltaTime;
            }
		}

        /// <summary>
        /// Unpauses after a respawn and calls IgnorePlayer with 5f, a larger value than either
        /// start-up path uses.
        /// </summary>
        public void OnRespawned()
        {
            this.SetPause(false);
            this.npcManager.IgnorePlayer(5f);
        }

        public void OnGameLoaded(CCraftingDead.EGameMode pGameMode)
        {
            this.gameMode = pGameMode;

            MonoSingletonPersistent<CCraftingDead>.GetInstance().OnGameLoaded(pGameMode);
        }

        /// <summary>
        /// A repeated call with the current state returns early, so NPCs get OnPause only on a real
        /// change. Both movement controllers are enabled exactly when the game is not paused.
        /// </summary>
        public void SetPause(bool pPause)
        {
            if (this.paused == pPause)
            {
                return;
            }

            this.paused = pPause;
            this.npcManager.OnPause(pPause);
            this.firstPersonController.enabled = !pPause;

            this.fpsTouchController.enabled = !pPause;
        }
    }
}
