namespace CraftingDead
{
	using System;

	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// The bottom bar: a row of slots, each holding a kind from the inventory or Empty. The item of
	/// the selected slot is the one in the player's hand.
	/// </summary>
	public class CBottomBarManager : CMonoBehaviour
	{
		#region Private fields
		[SerializeField]
		[Tooltip("Icon of each slot")]
		private Image[] slotIcons;

		[SerializeField]
		[Tooltip("Count of each slot, shown in survival")]
		private Text[] slotAmounts;

		[SerializeField]
		[Tooltip("Mark of each slot, shown on the selected one")]
		private GameObject[] slotSelectionMarks;

		private CInventoryManager inventory;

		private CPlayerManager playerManager;
		#endregion

		#region Properties
		/// <summary>
		/// The kind in each slot; Empty for a free one.
		/// </summary>
		public EBlockType[] backpackItems { get; private set; }

		public int selectedIndex { get; private set; }

		public EBlockType selectedItemType
		{
			get
			{
				return this.backpackItems[this.selectedIndex];
			}
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Takes a copy of the slots, marks their kinds as being in the bar and selects a slot.
		/// The inventory must be filled first.
		/// </summary>
		public void Init(EBlockType[] pItems, int pSelectedIndex = 0)
		{
			this.inventory = CInGameController.Instance.inventory;
			this.playerManager = CInGameController.Instance.playerManager;
			this.backpackItems = (EBlockType[]) pItems.Clone();
			foreach (EBlockType type in this.backpackItems)
			{
				this.inventory.SetItemState(type, true);
			}

			this.ButtonSlotAction(pSelectedIndex);
		}

		/// <summary>
		/// Selects a slot and puts its item in the hand.
		/// </summary>
		public void ButtonSlotAction(int pIndex)
		{
			this.selectedIndex = pIndex;
			this.playerManager.SelectItem(this.selectedItemType);
			this.ReloadGUI();
		}

		/// <summary>
		/// Puts a kind into the selected slot (an inventory swap) and into the hand.
		/// </summary>
		public void SetItemOnSelectedPlace(EBlockType pType)
		{
			this.backpackItems[this.selectedIndex] = pType;
			this.ButtonSlotAction(this.selectedIndex);
		}

		/// <summary>
		/// A kind that is not in the bar takes the first free slot, if there is one.
		/// </summary>
		public void OnAddedPiece(EBlockType pType)
		{
			int free = Array.IndexOf(this.backpackItems, EBlockType.Empty);
			if (!this.inventory.GetItem(pType).inBottomBar && free >= 0)
			{
				this.backpackItems[free] = pType;
				this.inventory.SetItemState(pType, true);
				if (free == this.selectedIndex)
				{
					this.playerManager.SelectItem(pType);
				}
			}

			this.ReloadGUI();
		}

		public void OnRemovedPiece(EBlockType pType)
		{
			this.ReloadGUI();
		}

		/// <summary>
		/// Frees the slots of kinds no longer held (emptying the hand if the selected one goes) and
		/// redraws the bar.
		/// </summary>
		public void ReloadGUI()
		{
			bool survival = CInGameController.Instance.gameMode == CCraftingDead.EGameMode.SurvivalMode;
			for (int i = 0; i < this.backpackItems.Length; i++)
			{
				EBlockType type = this.backpackItems[i];
				if (type != EBlockType.Empty && !this.inventory.IsInInventory(type))
				{
					type = this.backpackItems[i] = EBlockType.Empty;
					if (i == this.selectedIndex)
					{
						this.playerManager.SelectItem(type);
					}
				}

				this.slotIcons[i].enabled = type != EBlockType.Empty;
				this.slotIcons[i].sprite = CConfigBlocks.GetBlockSprite(type);
				this.slotAmounts[i].text = survival && type != EBlockType.Empty ? this.inventory.GetItemAmount(type).ToString() : string.Empty;
				this.slotSelectionMarks[i].SetActive(i == this.selectedIndex);
			}
		}
		#endregion
	}
}
