/*
 * Overlay for a commercial break: Show pauses the game before activating it, SetText writes a
 * number into its text, and Hide deactivates it. Each method swallows any exception.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
    public class CUICommercialBreak : CMonoBehaviour
    {
        [SerializeField]
        private Text numberText;

        public void Show()
        {
            try
            {
                SolvoTix.MonoSingleton<CInGameController>.GetInstance().SetPause(true);
                this.gameObject.SetActive(true);
            }
            catch
            {

            }
        }

        public void SetText(int pNumber)
        {
            try
            {
                this.numberText.text = pNumber.ToString();
            }
            catch
            {

            }
        }

        public void Hide()
        {
            try
            {
                this.gameObject.SetActive(false);

                var inGameController = SolvoTix.MonoSingleton<CInGameController>.GetInstance();
                // Only the plain in-game menu resumes play; with any other menu open the game
                // stays paused.
                if (inGameController.menuManager.GetActualMenu() == "InGameMenu")
                {
                    inGameController.SetPause(false);
                }
            }
            catch
            {

            }
        }
    }
}
