/*
 * Back button for the in-game load screen, closing the current menu.
 */
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
    public class CUIPauseLoadGameMenu : CMonoBehaviour
    {
        public void ButtonBack()
        {
            MonoSingleton<CInGameController>.Instance.menuManager.CloseActualMenu(true);
        }
    }
}
