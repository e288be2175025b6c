/*
 * Opens the pause menu from the in-game HUD and shows or hides the assigned HUD objects together.
 */
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
    public class CUIInGameMenu : CMonoBehaviour
    {
        [SerializeField, Tooltip("Povinne. Reference na vsetky menu.")]
        private GameObject[] hudObjects;

        public void ButtonPausaMenuAction()
        {
            MonoSingleton<CInGameController>.GetInstance().menuManager.ShowMenu("PausaMenu", false);
        }

        public void SetHud(bool pToggle)
        {
            // Each object in hudObjects gets the same active state.
            foreach (GameObject hudObject in hudObjects)
            {
                hudObject.SetActive(pToggle);
            }
        }
    }
}
