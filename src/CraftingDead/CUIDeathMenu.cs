/*
 * Button handlers for the death menu: respawn and close it, open the death-screen load menu, or
 * return to the main menu.
 */
using UnityEngine;
using SolvoTix;
using UnityEngine.UI;

namespace CraftingDead
{
    public class CUIDeathMenu : CMonoBehaviour
    {
        public void ButtonRespawnAction()
        {
            var instance = MonoSingleton<CInGameController>.GetInstance();
            // Respawn runs before the menu closes so the player is restored first.
            instance.playerManager.Respawn();
            instance.menuManager.CloseActualMenu(true);
        }

        public void ButtonLoadGameMenuAction()
        {
            MonoSingleton<CInGameController>.GetInstance().menuManager.ShowMenu("LoadGameDeathMenu", false);
        }

        public void ButtonBackToMainMenuAction()
        {
            MonoSingleton<CInGameController>.GetInstance().GoToMainMenu();
        }
    }
}
