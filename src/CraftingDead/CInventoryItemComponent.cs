/*
 * Drives one inventory slot: Init binds it to a parent menu and block type, sets the block sprite
 * and an amount label, and Select reports the slot to the parent, then plays a short
 * grow-and-shrink pulse.
 */
using CraftingDead;
using UnityEngine;
using UnityEngine.UI;
using SolvoTix;
namespace CraftingDead
{
	public class CInventoryItemComponent : CMonoBehaviour
	{
		private static Vector3 scaleSize = Vector3.one * 1.2f;

		[SerializeField] private Image frameImage;
		[SerializeField] private Image itemImage;
		[SerializeField] private Text itemAmountText;

		private CInventoryMenuScript inventoryMenuScript;
		private LTDescr tween;

		public EBlockType type {
			get;
			private set;
		}

		public void Init (CInventoryMenuScript pParent, EBlockType pType, int pItemAmount)
		{
			inventoryMenuScript = pParent;
			type = pType;
			itemImage.sprite = CConfigBlocks.GetBlockSprite (type);
			// A negative amount hides the label; otherwise only survival mode shows the number,
			// and the other modes leave the label active but empty.
			if (pItemAmount < 0) {
				itemAmountText.gameObject.SetActive (false);
			} else {
				itemAmountText.gameObject.SetActive (true);
				switch (MonoSingleton<CInGameController>.Instance.gameMode) {
				case CCraftingDead.EGameMode.SurvivalMode:
					itemAmountText.text = pItemAmount.ToString ();
					break;
				case CCraftingDead.EGameMode.CreativeMode:
					itemAmountText.text = string.Empty;
					break;
				case CCraftingDead.EGameMode.EditorMode:
					itemAmountText.text = string.Empty;
					break;
				}
			}
		}

		public void Select ()
		{
			inventoryMenuScript.SelectedItem (this);
			// Cancelling first stops repeated selects from stacking scale tweens; the callback
			// stores the shrink tween so it can be cancelled too.
			if (tween != null) {
				tween.cancel ();
			}
			// Grows to 1.2 times size over 0.1 seconds, then shrinks back to 1 over another 0.1.
			tween = LeanTween.scale (gameObject, scaleSize, 0.1f);
			tween.setOnComplete (() => {
				tween = LeanTween.scale (gameObject, Vector3.one, 0.1f);
			});
		}

		public void SetFrameImage (Sprite pImage)
		{
			frameImage.sprite = pImage;
		}

		public void Hide ()
		{
			gameObject.SetActive (false);
		}
	}
}
