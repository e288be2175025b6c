/*
 * OK button of the first-start help: it calls SetFirstStartHelpShown on CCraftingDead, then closes
 * the current in-game menu.
 */
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
    public class CUIStartHelp : MonoBehaviour
    {
        public void ButtonOK()
        {
            MonoSingletonPersistent<CCraftingDead>.Instance.SetFirstStartHelpShown();
            MonoSingleton<CInGameController>.GetInstance().menuManager.CloseActualMenu(true);
        }
    }
}
