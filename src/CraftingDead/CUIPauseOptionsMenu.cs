/*
 * In-game options screen; it loads render distance and sensitivity into its sliders on enable and
 * writes slider moves back to CCraftingDead.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
    public class CUIPauseOptionsMenu : CMonoBehaviour
    {
        [SerializeField, Tooltip("")]
        private Slider renderDistanceSlider;
        [SerializeField, Tooltip("")]
        private Slider sensitivitySlider;

        private void OnEnable()
        {
            var game = MonoSingletonPersistent<CCraftingDead>.GetInstance();
            // The slider holds render distance divided by 10; moves multiply by 10 again before
            // SetRenderDistance, which gets true here and false from the main-menu options.
            renderDistanceSlider.value = (float) game.renderDistance / 10;
            sensitivitySlider.value = game.sensitivity;
        }

        public void ButtonBack()
        {
            MonoSingleton<CInGameController>.GetInstance().menuManager.CloseActualMenu(true);
        }

        public void SliderRenderDistanceMove(float pValue)
        {
            MonoSingletonPersistent<CCraftingDead>.GetInstance().SetRenderDistance(pValue * 10, true);
        }

        public void SliderSensitivityMove(float pValue)
        {
            MonoSingletonPersistent<CCraftingDead>.GetInstance().SetSensitivity(pValue);
        }
    }
}
