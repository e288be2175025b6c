/*
 * Registers the main, new-world and options menus by name from inspector references and routes
 * screen views to analytics; Escape then closes the open menu or quits the application.
 */
using SolvoTix;

namespace CraftingDead
{
    using UnityEngine;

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
            // One press closes one menu, or quits when none is open.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (GetActualMenu() == string.Empty)
                {
                    // Application.Quit ends a player build; in the editor it has no effect.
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
