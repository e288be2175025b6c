/*
 * Holds the HUD object for mouse and touch controls and switches it on or off; that field must be
 * assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
    public class CHudController : CMonoBehaviour
    {
        [SerializeField, Tooltip("Povinne. Reference na menu.")]
        private GameObject mouseTouchControls;

        void Start()
        {

        }

        void Update()
        {

        }

        public void SetMouseTouchControlsActive(bool pState)
        {
            this.mouseTouchControls.SetActive(pState);
        }
    }
}
