/*
 * Main-menu button handlers that open the CreateNewWorld or OptionsMenu screen by its registered
 * name through the main game controller's menu manager.
 */
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
    public class CUIMainMenu : CMonoBehaviour
    {
        public void ButtonCreateNewWorldAction()
        {
            MonoSingleton<CMainGameController>.GetInstance().menuManager.ShowMenu("CreateNewWorld");
        }

        public void ButtonOptionsAction()
        {
            MonoSingleton<CMainGameController>.GetInstance().menuManager.ShowMenu("OptionsMenu");
        }
    }
}
