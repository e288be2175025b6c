/*
 * Main-menu options screen: on enable it loads the current render distance and sensitivity into
 * its sliders, and slider moves write new values back to CCraftingDead.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
    public class CUIOptionsMenu : CMonoBehaviour
    {
        [SerializeField, Tooltip("")]
        private Slider renderDistanceSlider;
        [SerializeField, Tooltip("")]
        private Slider sensitivitySlider;

        private void OnEnable()
        {
            var game = MonoSingletonPersistent<CCraftingDead>.GetInstance();
            // The render slider holds distance divided by 10, so a distance of 60 sets it to 6,
            // and SliderRenderDistanceMove multiplies by 10 again.
            renderDistanceSlider.value = (float) game.renderDistance / 10;
            sensitivitySlider.value = game.sensitivity;
        }

        public void ButtonBack()
        {
            MonoSingleton<CMainGameController>.GetInstance().menuManager.CloseActualMenu(true);
        }

        public void SliderRenderDistanceMove(float pValue)
        {
            var renderDistance = pValue * 10;
            // Passes false here, where the in-game options screen passes true.
            MonoSingletonPersistent<CCraftingDead>.GetInstance().SetRenderDistance(renderDistance, false);
        }

        public void SliderSensitivityMove(float pValue)
        {
            MonoSingletonPersistent<CCraftingDead>.GetInstance().SetSensitivity(pValue);
        }
    }
}
