/*
 * Reads the new-world form (game mode, size and name), hands it to CCraftingDead.SetNewGame and
 * then loads the game scene; Back closes the current main-menu screen.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
    public class CUICreateNewWorld : CMonoBehaviour
    {
        [SerializeField, Tooltip("Povinne. Reference na radiobutton.")]
        private Toggle toggleCreative;
        [SerializeField, Tooltip("Povinne. Reference na radiobutton.")]
        private Toggle toggleSurvival;
        [SerializeField, Tooltip("Povinne. Reference na slider.")]
        private Slider sliderWorldSize;
        [SerializeField, Tooltip("Povinne. Reference na worldname text.")]
        private Text worldNameText;
        [SerializeField, Tooltip("Povinne. Reference na worldname placeholder.")]
        private Text worldNamePlaceholder;

        private void Awake()
        {
            worldNamePlaceholder.text = MonoSingletonPersistent<CTranslation>.Instance.GetText("CreateNewGameMenu.DefaultWorld");
        }

        /// <summary>
        /// Survival only when its toggle is on; any other state gives creative.
        /// </summary>
        public CCraftingDead.EGameMode selectedGameMode { get { return toggleSurvival.isOn ? CCraftingDead.EGameMode.SurvivalMode : CCraftingDead.EGameMode.CreativeMode; } }
        /// <summary>
        /// Size is 2 to the slider power plus one: 7 gives 129, 8 gives 257; a fractional slider
        /// value is truncated after Pow.
        /// </summary>
        public int worldSize { get { return (int)Mathf.Pow(2, sliderWorldSize.value) + 1; } }

        public void ButtonNewGameAction()
        {
            // An empty name field falls back to the literal "Default World", not to the translated
            // placeholder text.
            var worldName = string.IsNullOrEmpty(worldNameText.text) ? "Default World" : worldNameText.text;
            MonoSingletonPersistent<CCraftingDead>.Instance.SetNewGame(selectedGameMode, worldName, worldSize);
            MonoSingletonPersistent<CCraftingDead>.Instance.LoadGameScene();
        }

        public void ButtonBackAction()
        {
            MonoSingleton<CMainGameController>.GetInstance().menuManager.CloseActualMenu(true);
        }
    }
}
