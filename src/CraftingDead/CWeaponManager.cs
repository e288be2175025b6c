using UnityEngine;

namespace CraftingDead
{
    /// <summary>
    /// Empty placeholder; nothing else refers to it.
    /// </summary>
    public class CWeaponManager : CMonoBehaviour
    {
        #region Unity methods

        private void Start()
        {
        }

        private void Update()
        {
        }

        #endregion
    }
}
