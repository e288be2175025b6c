using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
    public class COutlineCube : CMonoBehaviour
    {
        /// <summary>
        /// With pHideAutomatically the cube hides itself after one second via the coroutine
        /// controller.
        /// </summary>
        public void Show(Vector3 pPosition, bool pHideAutomatically = false)
        {
            this.transform.position = pPosition;
            this.gameObject.SetActive(true);

            if (pHideAutomatically)
            {
                MonoSingletonPersistent<CCoroutineController>.GetInstance().Delay(Hide, 1f);
            }
        }

        public void Hide()
        {
            // The delayed hide may fire after this object is destroyed; Unity's null check on the
            // component catches that before gameObject is read.
            if (this != null)
            {
                this.gameObject.SetActive(false);
            }
        }
    }
}
