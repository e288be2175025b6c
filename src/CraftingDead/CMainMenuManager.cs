using SolvoTix;

namespace CraftingDead
{
    using UnityEngine;

    /// <summary>
    /// Main-scene menu stack with three named menus.
    /// </summary>
    public class CMainMenuManager : CMenuManager
    {
        [SerializeField, Tooltip("Povinne. Reference na menu.")]
        private GameObject mainMenuGO;
        [SerializeField, Tooltip("Povinne. Reference na menu.")]
        private GameObject optionsMenuGO;
        [SerializeField, Tooltip("Povinne. Reference na menu.")]
        private GameObject createNewWorldMenuGO;

        private void Awake()
        {
            AddMenu("MainMenu", mainMenuGO, false);
            AddMenu("CreateNewWorld", createNewWorldMenuGO, false);
            AddMenu("OptionsMenu", optionsMenuGO, false);

            SetGoogleAnalytics(MonoSingletonPersistent<CGoogleAnalytics>.GetInstance().SendScreenHit);
        }

        private void Update()
        {
            // GetKey fires every frame while the key is held, so one press can close several menus
            // in a row and then quit.
            if (Input.GetKey(KeyCode.Escape))
            {
                if (GetActualMenu() == string.Empty)
                {
                    Application.Quit();
                }
                else
                {
                    CloseActualMenu(true);
                }
            }
        }
    }
}
