/*
 * Loading overlay that shows progress as a whole percentage.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
    public class CUILoadingScreen : CMonoBehaviour
    {
        [SerializeField]
        private Text progressText;
        private int lastProgress;

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void SetProgress(float pProgress)
        {
            // 41.6 rounds to 42 and shows "42 %". A value that rounds to the one last shown,
            // including 0 at the start, leaves the text unchanged.
            int roundedProgress = Mathf.RoundToInt(pProgress);
            if (roundedProgress == lastProgress)
            {
                return;
            }

            progressText.text = roundedProgress + " %";
            lastProgress = roundedProgress;
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
