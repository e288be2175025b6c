/*
 * Pause-menu button handlers: close it to resume, open the in-game options or load menu by name,
 * save the current game, or return to the main menu.
 */
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
    public class CUIPausaMenu : CMonoBehaviour
    {
        public void ButtonBackToGameAction()
        {
            MonoSingleton<CInGameController>.GetInstance().menuManager.CloseActualMenu(true);
        }

        public void ButtonOptionsMenuAction()
        {
            MonoSingleton<CInGameController>.GetInstance().menuManager.ShowMenu("InGameOptionsMenu", false);
        }

        public void ButtonLoadGameMenuAction()
        {
            MonoSingleton<CInGameController>.GetInstance().menuManager.ShowMenu("LoadGamePausaMenu", false);
        }

        public void ButtonSaveGameMenuAction()
        {
            // Saving leaves the pause menu open.
            MonoSingletonPersistent<CCraftingDead>.GetInstance().storage.SaveGame();
        }

        public void ButtonBackToMainMenuAction()
        {
            MonoSingleton<CInGameController>.GetInstance().GoToMainMenu();
        }
    }
}
