/*
 * Registers the in-game menus with the base menu manager, hands it the in-game controller's
 * SetPause as its show-menu action and analytics as its screen-view hook, and opens InGameMenu on
 * Awake. Start adds the first-start help in survival mode, and Update maps Escape to closing the
 * open menu or opening the pause menu.
 */
using SolvoTix;

namespace CraftingDead
{
    using UnityEngine;

    public class CInGameManager : CMenuManager
    {
        [SerializeField, Tooltip("Povinne. Reference na vsetky menu.")]
        private CAddMenuComponent[] menus;
        [SerializeField, Tooltip("HUD objekty v hre.")]
        private RectTransform[] uiRectTransforms;

        private void Awake()
        {
            foreach (CAddMenuComponent menu in menus)
            {
                AddMenu(menu);
            }
            SetShowMenuAction(MonoSingleton<CInGameController>.GetInstance().SetPause);
            SetGoogleAnalytics(MonoSingletonPersistent<CGoogleAnalytics>.GetInstance().SendScreenHit);
            ShowMenu("InGameMenu");
        }

        private void Start()
        {
            MonoSingletonPersistent<CGoogleAnalytics>.GetInstance().SendScreenHit("InGameMenu");

            // Help appears only in survival mode, when the debug config does not suppress it and
            // the persistent flag says it has not been shown yet.
            if (MonoSingleton<CInGameController>.Instance.gameMode == CCraftingDead.EGameMode.SurvivalMode &&
                !AutoSerializedAsset<CConfigDebug>.Asset.noShowHelp &&
                !MonoSingletonPersistent<CCraftingDead>.Instance.firstStartHelpShown)
            {
                ShowMenu("FirstStartHelp", false);
            }
        }

        public bool IntersectsWithUI(Vector2 pPosition)
        {
            foreach (RectTransform rectTransform in uiRectTransforms)
            {
                // Inactive HUD objects are ignored, so a hidden control never counts as a hit; the
                // loop returns at the first rectangle that contains the screen point.
                if (rectTransform.gameObject.activeInHierarchy && RectTransformUtility.RectangleContainsScreenPoint(rectTransform, pPosition))
                {
                    return true;
                }
            }

            return false;
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (actualShowingMenu != "InGameMenu")
                {
                    CloseActualMenu(true);
                }
                else
                {
                    ShowMenu("PausaMenu", false);
                }
            }
        }
    }
}
