/*
 * Builds the inventory screen as a grid of item tiles, one for each held item outside the bottom
 * bar that matches the selected tab. Enabling opens tab 0, disabling destroys the grid, and
 * switching tabs does both. Clicking a tile highlights it and calls the inventory manager's
 * SwitchItems. That call comes back into SetGuiItemOnSelectedPlace, which redraws the clicked tile
 * with the item that left the bottom bar.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
    public class CInventoryMenuScript : CMonoBehaviour
    {
        [SerializeField]
        private GameObject inventoryItemPrefab;

        [SerializeField]
        private Sprite defaultFrame;
        /// <summary>
        /// Indexed directly by selectedCategoryIndex, which the tab buttons set to 0, 1 or 2, so
        /// three entries are needed.
        /// </summary>
        [SerializeField]
        private Sprite[] selectedFrames;

        /// <summary>
        /// SelectCategory toggles the first three entries.
        /// </summary>
        [SerializeField]
        private GameObject[] selectedCategoryArrows;

        [SerializeField, Tooltip("Zaciatocna pozicia prveho itemu")]
        private Vector2 startPos = new Vector2(-240f, 166f);
        [SerializeField, Tooltip("")]
        private float inventoryItemSpace = 100;
        [SerializeField]
        private RectTransform itemsTableTransform;
        [SerializeField, Tooltip("Pocet stlpcov")]
        private int columns;
        [SerializeField, Tooltip("Pocet riadkov")]
        private int rows;

        /// <summary>
        /// Clamped only when reading categories; the frames and arrows use the raw index.
        /// </summary>
        private int selectedCategoryIndex;

        /// <summary>
        /// Only one combined category exists, so every tab shows it.
        /// </summary>
        private readonly EBlockCategory[] categories = new[]
        {
            EBlockCategory.Block | EBlockCategory.Weapon | EBlockCategory.Sprite | EBlockCategory.HalfBlock
        };

        private CInventoryManager inventoryManager;
        private List<CInventoryItemComponent> inventoryItemList = new List<CInventoryItemComponent>();
        private CInventoryItemComponent selectedItem;

        public EBlockCategory selectedCategory
        {
            get
            {
                return this.categories[Mathf.Min(this.selectedCategoryIndex, this.categories.Length - 1)];
            }
        }

        void Awake()
        {
            this.inventoryManager = CInGameController.GetInstance().inventory;
        }

        /// <summary>
        /// Each time the screen opens, it starts on the first tab with a fresh grid.
        /// </summary>
        void OnEnable()
        {
            SelectCategory(0);
        }

        void OnDisable()
        {
            // Destroys every tile and clears the selection; the count check only avoids allocating
            // a new list.
            int count = this.inventoryItemList.Count;

            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    Destroy(this.inventoryItemList[i].gameObject);
                }

                this.inventoryItemList = new List<CInventoryItemComponent>();
                this.selectedItem = null;
            }
        }

        public void ReloadGUI()
        {
            // Appends to inventoryItemList without clearing it, so callers clear it first, as
            // SelectCategory does through OnDisable.
            List<EBlockType> inventoryItems = this.inventoryManager.GetItemTypesByCategory(this.selectedCategory, true);
            int count = inventoryItems.Count;

            for (int i = 0; i < count; i++)
            {
                var inventoryItem = inventoryItems[i];
                // Fills the grid row by row. With 5 columns and spacing 100, index 7 is row 1,
                // column 2, at startPos + (200, -100), which is (-40, 66) from the default start.
                // columns must be above zero whenever there are items.
                int row = i / columns;
                int column = i % columns;

                var item = GameObject.Instantiate(this.inventoryItemPrefab);
                item.name = "Item" + inventoryItem;
                item.transform.SetParent(this.itemsTableTransform);
                // Parenting keeps the world transform by default, so the local scale is set back
                // to one here.
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = this.startPos + new Vector2(column * inventoryItemSpace, -row * inventoryItemSpace);

                int amount = this.inventoryManager.GetItemAmount(inventoryItem);

                var inventoryItemComponent = item.GetComponent<CInventoryItemComponent>();
                inventoryItemComponent.Init(this, inventoryItem, amount);
                this.inventoryItemList.Add(inventoryItemComponent);
            }

            var currentTableSize = this.itemsTableTransform.sizeDelta;
            // The partial last row counts: 7 items in 3 columns gives height 300; the 100 matches
            // the default inventoryItemSpace.
            currentTableSize.y = Mathf.Ceil(count / (float)columns) * 100f;
            this.itemsTableTransform.sizeDelta = currentTableSize;
        }

        public void SelectedItem(CInventoryItemComponent pInventoryItem)
        {
            // selectedItem is set before SwitchItems because that call comes back into
            // SetGuiItemOnSelectedPlace, which rewrites this tile.
            this.selectedItem = pInventoryItem;
            this.HighlightItem(this.selectedItem);
            this.inventoryManager.SwitchItems(pInventoryItem.type);
        }

        public void SetGuiItemOnSelectedPlace(EBlockType pNewItem)
        {
            // If the bar slot that moved into the menu was empty, the clicked tile is hidden and
            // the selection cleared. Otherwise the tile is re-initialised with the type that left
            // the bar and its amount. selectedItem must be set before this runs.
            if (pNewItem == EBlockType.Empty)
            {
                this.selectedItem.Hide();
                this.selectedItem = null;
            }
            else
            {
                int amount = this.inventoryManager.GetItemAmount(pNewItem);
                this.selectedItem.Init(this, pNewItem, amount);
            }
        }

        public void HighlightItem(CInventoryItemComponent pItem)
        {
            // Passing null, or a tile not in the grid, resets every frame to the default.
            int count = this.inventoryItemList.Count;

            for (int i = 0; i < count; i++)
            {
                var item = this.inventoryItemList[i];
                bool isSelected = item == pItem;

                item.SetFrameImage(isSelected ? this.selectedFrames[this.selectedCategoryIndex] : this.defaultFrame);
            }
        }

        private void SelectCategory(int pIndex)
        {
            // The grid of the tab shown before goes first.
            this.OnDisable();
            this.selectedCategoryIndex = pIndex;

            for (int i = 0; i < 3; i++)
            {
                selectedCategoryArrows[i].SetActive(i == selectedCategoryIndex);
            }

            ReloadGUI();
        }

        /// <summary>
        /// Indices 1 and 2 exceed the single entry in categories, so they show it too.
        /// </summary>
        public void ButtonArmor()
        {
            this.SelectCategory(0);
        }

        public void ButtonCraft()
        {
            this.SelectCategory(1);
        }

        public void ButtonBlock()
        {
            this.SelectCategory(2);
        }

        public void ButtonBack()
        {
            CInGameController.GetInstance().menuManager.CloseActualMenu(true);
        }

    }
}
