using System.Text.RegularExpressions;
using CraftingDead;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 4, 5 and 6: mining, building, and the bottom bar with the inventory. Building is tried on the
/// levelled square around the player.
/// </summary>
public class JobHandTests
{
	[Fact]
	public void TappedBlocksAreDamagedUntilRemovedAndInSurvivalGoToTheInventory()
	{
		InProcess.Start();
		string tBlock = InProcess.Do("click ButtonCreateNewWorld", "set SliderWorldSize 4", "click ButtonNewGame", "wait 1", "drag 0 -900", "look");
		// With a block in the hand a hold mines; in creative one hit removes it.
		Assert.NotEqual(tBlock, InProcess.Do("touch 640 360 1.1", "look"));

		InProcess.Start();
		string tFirst = InProcess.Do("click ButtonCreateNewWorld", "click ToggleSurvival", "set SliderWorldSize 4", "click ButtonNewGame", "wait 1",
			"click ButtonOK", "drag 0 -900", "look");
		string tLook = tFirst;
		bool tDamaged = false;
		// Held touches: the hand takes a point each quarter second and the health bar shows what is left.
		for (int i = 0; i < 40 && !(tDamaged && tLook != tFirst); i++)
		{
			tLook = InProcess.Do("touch 640 360 1.3", "look");
			Slider tBar = InProcess.Find<Slider>("BlockHealth");
			tDamaged |= tBar != null && tBar.value < tBar.maxValue;
		}
		Assert.NotEqual(tFirst, tLook);
		string tHud = InProcess.Do("show");
		Assert.Contains("ItemPickedText0: +1", tHud);
		Assert.Matches("Slot0: [1-9]", tHud);
	}

	[Fact]
	public void TapOnAFacePlacesTheHeldBlockBesideItTurnedAsChosenNotInsideThePlayer()
	{
		CWorld tWorld = InProcess.Level(false).world;
		// Forty degrees down the ground two blocks ahead: the stone in the hand goes on it, turned right.
		int[] tPlaced = HostRunner.Block(InProcess.Do("click ButtonTurn", "drag 0 -400", "touch 640 360", "look"));
		Assert.Equal(new[] { 0, InProcess.ground + 1, 2 }, tPlaced);
		CBlock tBlock = tWorld.GetBlock(0, InProcess.ground + 1, 2);
		Assert.Equal(EBlockType.Stones, tBlock.type);
		Assert.Equal(EDirection.Right, tBlock.frontSide);
		// Straight down the free cell is the player's own.
		string tBelow = InProcess.Do("drag 0 -900", "look");
		Assert.Equal(tBelow, InProcess.Do("touch 640 360", "look"));

		// Survival: the piece mined from under the player is placed ahead, and the count drops.
		InProcess.Level(true);
		for (int i = 0; i < 60 && !InProcess.Do("drag 0 -900", "touch 640 360 0.3", "wait 0.5", "show").Contains("Slot0: 1\n"); i++)
		{
		}
		Assert.Contains("Slot0: \n", InProcess.Do("drag 0 500", "touch 640 360", "show"));
	}

	[Fact]
	public void SlotPutsItsItemInTheHandAndTheInventorySwapsAnItemIntoIt()
	{
		CWorld tWorld = InProcess.Level(false).world;
		InProcess.Do("click Slot2", "drag 0 -400", "touch 640 360");
		Assert.Equal(EBlockType.Grass, tWorld.GetBlock(0, InProcess.ground + 1, 2).type);
		// The menu lists what is not in the bar.
		string tItems = InProcess.Do("click ButtonInventory", "show");
		Assert.Contains("menu: InventoryMenu", tItems);
		Assert.Contains("ItemBirch: \n", tItems);
		Assert.DoesNotContain("ItemGrass", tItems);
		// Another tab lists the same items in place of the ones shown, on a table that holds the last row.
		string tCraft = InProcess.Do("click ButtonCraft", "show");
		Assert.DoesNotContain("error", tCraft);
		Assert.Single(Regex.Matches(tCraft, "ItemBirch: "));
		int tCount = UnityEngine.Object.FindObjectsOfType<CInventoryItemComponent>().Length;
		Assert.Equal(System.Math.Ceiling(tCount / 5.0) * 100, InProcess.Find<UnityEngine.RectTransform>("Items").sizeDelta.y);
		tItems = InProcess.Do("click ItemBirch", "click ButtonBack", "click ButtonInventory", "show", "click ButtonBack");
		Assert.Contains("ItemGrass: \n", tItems);
		Assert.DoesNotContain("ItemBirch", tItems);
		// A quarter turn right, and the birch goes on the ground there.
		InProcess.Do("drag 900 0", "touch 640 360");
		Assert.Equal(EBlockType.Birch, tWorld.GetBlock(2, InProcess.ground + 1, 0).type);
	}
}
