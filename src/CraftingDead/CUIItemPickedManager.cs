/*
 * Reuses a fixed ring of three notices: each pickup restarts the notice at the pointer and moves
 * the others.
 */
using UnityEngine;

namespace CraftingDead
{
    public class CUIItemPickedManager : CMonoBehaviour
    {
        private const int C_MAX_ITEMS = 3;

        [SerializeField]
        private CUIItemPickedComponent[] uiItems;

        private int uiItemPointer = 0;

        public void PickedItem(EBlockType pType)
        {
            for (int i = 0; i < C_MAX_ITEMS; i++)
            {
                if (i == this.uiItemPointer)
                {
                    this.uiItems[i].PickedItem(pType);
                    continue;
                }

                this.uiItems[i].Move();

            }

            // The pointer cycles 0, 1, 2, 0, so uiItems needs at least three entries.
            this.uiItemPointer = (this.uiItemPointer + 1) % C_MAX_ITEMS;
        }
    }
}
