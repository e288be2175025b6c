/*
 * One inventory entry holding a piece count and a bottom-bar flag; copies must be written back
 * after changes.
 */
using System;

namespace CraftingDead
{
    [Serializable]
    public struct SInventoryItem
    {
        public bool inBottomBar;
        public int amount;


        public SInventoryItem(int pAmount)
        {
            this.amount = pAmount;
            this.inBottomBar = false;
        }

    }
}
