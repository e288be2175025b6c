/*
 * Keeps the player's item counts per block type, each with a flag marking whether the item sits in
 * the bottom bar. Init copies saved items in and fetches the bottom bar. AddPiece, RemovePiece,
 * SwitchItems and RemoveAllItems then notify the bottom bar, and in creative and editor modes
 * adding and removing do nothing. Swapping an inventory item with the selected bottom-bar item
 * flips both flags and asks the inventory menu and the bottom bar to redraw their slots. The
 * remaining queries filter entries by that flag or by block category.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CraftingDead
{
    public class CInventoryManager : CMonoBehaviour
    {
        [SerializeField]
        private CInventoryMenuScript inventoryMenuScript;

        private CBottomBarManager bottomBarManager;

        /// <summary>
        /// One entry per type; AddPiece and RemovePiece drop an entry when its amount reaches zero.
        /// Entries are structs, so every change is written back by key.
        /// </summary>
        private Dictionary<EBlockType, SInventoryItem> inventoryItems = new Dictionary<EBlockType, SInventoryItem>();

        #region Properties
        /// <summary>
        /// Returns the live dictionary, not a copy. RemoveAllItems swaps in a new dictionary, so a
        /// reference taken earlier stops tracking the inventory.
        /// </summary>
        public Dictionary<EBlockType, SInventoryItem> itemsAll
        {
            get
            {
                return this.inventoryItems;
            }
        }

        /// <summary>
        /// Both filtered views build a new dictionary on every read.
        /// </summary>
        public Dictionary<EBlockType, SInventoryItem> itemsInInventoryOnly
        {
            get
            {
                return this.GetItems(false);
            }
        }

        public Dictionary<EBlockType, SInventoryItem> itemsInBottomBarOnly
        {
            get
            {
                return this.GetItems(true);
            }
        }
        #endregion

        /// <summary>
        /// Must run before any method that uses bottomBarManager. Keys that already exist are
        /// overwritten and other entries are kept.
        /// </summary>
        public void Init(Dictionary<EBlockType, SInventoryItem> pInventoryItems)
        {
            this.bottomBarManager = CInGameController.Instance.bottomBar;

            foreach (var item in pInventoryItems)
            {
                this.inventoryItems[item.Key] = item.Value;
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for a type that is not held, whereas GetItemAmount returns
        /// 0.
        /// </summary>
        public SInventoryItem GetItem(EBlockType pType)
        {
            return this.inventoryItems[pType];
        }


        public int GetItemAmount(EBlockType pType)
        {
            SInventoryItem item;
            return this.inventoryItems.TryGetValue(pType, out item) ? item.amount : 0;
        }

        /// <summary>
        /// Example: the bottom bar selects type A and the player picks type B in the menu. A is
        /// marked out of the bar and B into it, then the menu slot shows A and the bar shows B. If
        /// the bar slot was Empty, SetItemState skips it and the menu hides the clicked slot.
        /// </summary>
        public void SwitchItems(EBlockType pInventoryItemType)
        {
            EBlockType oldBottomBarItem = this.bottomBarManager.selectedItemType;

            this.SetItemState(oldBottomBarItem, false);
            this.SetItemState(pInventoryItemType, true);


            inventoryMenuScript.SetGuiItemOnSelectedPlace(oldBottomBarItem);
            bottomBarManager.SetItemOnSelectedPlace(pInventoryItemType);
        }

        public void AddPiece(EBlockType pType)
        {
            if (CInGameController.Instance.gameMode == CCraftingDead.EGameMode.CreativeMode || CInGameController.Instance.gameMode == CCraftingDead.EGameMode.EditorMode)
            {
                return;
            }

            SInventoryItem value;

            // On a miss TryGetValue leaves value at its default (amount 0, not in bar), so a new
            // type starts at 1.
            if (this.inventoryItems.TryGetValue(pType, out value))
            {
                value.amount++;
                this.inventoryItems[pType] = value;
            }
            else
            {
                value.amount++;
                this.inventoryItems.Add(pType, value);
            }

            this.bottomBarManager.OnAddedPiece(pType);
        }

        public void RemovePiece(EBlockType pType)
        {
            if (CInGameController.Instance.gameMode == CCraftingDead.EGameMode.CreativeMode || CInGameController.Instance.gameMode == CCraftingDead.EGameMode.EditorMode)
            {
                return;
            }

            // Throws if the type is absent. Removing the last piece (1 to 0) deletes the entry, so
            // IsInInventory becomes false.
            SInventoryItem item = this.inventoryItems[pType];
            item.amount--;

            if (item.amount == 0)
            {
                this.inventoryItems.Remove(pType);
            }
            else
            {
                this.inventoryItems[pType] = item;
            }

            this.bottomBarManager.OnRemovedPiece(pType);
        }

        public bool IsInInventory(EBlockType pType)
        {
            return this.inventoryItems.ContainsKey(pType);
        }

        public void SetItemState(EBlockType pType, bool pInBottomBar)
        {
            // Empty and types not held are ignored, which lets SwitchItems pass an empty bar slot.
            if (pType == EBlockType.Empty)
            {
                return;
            }

            SInventoryItem item;
            if (!this.inventoryItems.TryGetValue(pType, out item))
            {
                return;
            }

            item.inBottomBar = pInBottomBar;
            this.inventoryItems[pType] = item;
        }


        public Dictionary<EBlockType, SInventoryItem> GetItems(bool pInBottomBar)
        {
            Dictionary<EBlockType, SInventoryItem> result = new Dictionary<EBlockType, SInventoryItem>();

            foreach (var item in this.inventoryItems)
            {
                if (item.Value.inBottomBar == pInBottomBar)
                {
                    result.Add(item.Key, item.Value);
                }
            }

            return result;
        }

        public List<EBlockType> GetItemTypesByCategory(EBlockCategory pCategory, bool pIgnoreBottomBar)
        {
            var result = new List<EBlockType>();

            foreach (var item in this.inventoryItems)
            {
                // With pIgnoreBottomBar true, bottom-bar items are skipped, leaving only what the
                // inventory grid shows.
                if(pIgnoreBottomBar)
                {
                    if (item.Value.inBottomBar)
                    {
                        continue;
                    }
                }

                EBlockCategory blockCategory = CConfigBlocks.GetBlockCategory(item.Key);
                // Keeps a type when every bit of its category lies inside pCategory. With
                // pCategory Block|Weapon, a Weapon item passes and a Sprite item does not; a
                // category of zero passes any filter.
                if ((blockCategory & pCategory) == blockCategory)
                {
                    result.Add(item.Key);
                }
            }

            return result;
        }

        /// <summary>
        /// Same filter as GetItemTypesByCategory, but it returns the pairs, whose items are copies.
        /// </summary>
        public List<KeyValuePair<EBlockType, SInventoryItem>> GetItemsByCategory(EBlockCategory pCategory, bool pIgnoreBottomBar)
        {
            var result = new List<KeyValuePair<EBlockType, SInventoryItem>>();

            foreach (var item in this.inventoryItems)
            {
                if (pIgnoreBottomBar)
                {
                    if (item.Value.inBottomBar)
                    {
                        continue;
                    }
                }

                EBlockCategory blockCategory = CConfigBlocks.GetBlockCategory(item.Key);
                if ((blockCategory & pCategory) == blockCategory)
                {
                    result.Add(item);
                }
            }

            return result;
        }

        /// <summary>
        /// Replaces the whole dictionary instead of removing entries, then has the bottom bar
        /// rebuild its GUI.
        /// </summary>
        public void RemoveAllItems()
        {
            this.inventoryItems = new Dictionary<EBlockType, SInventoryItem>();
            bottomBarManager.ReloadGUI();
        }
    }
}
