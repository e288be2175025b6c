using System;
using System.IO;
using System.Text.Json;
using CraftingDead;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 4, 5 and 6: mining, building, and the bottom bar with the inventory.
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
		var tGame = new HostRunner();
		tGame.NewWorld(false, "Build");
		tGame.Send("click ButtonTurn");
		int[][] tPlaced = tGame.Place();
		Assert.Equal(1, Math.Abs(tPlaced[1][0] - tPlaced[0][0]) + Math.Abs(tPlaced[1][1] - tPlaced[0][1]) + Math.Abs(tPlaced[1][2] - tPlaced[0][2]));
		// Straight down the free cell is the player's own.
		string tBelow = tGame.Send("drag 0 -900");
		Assert.Equal(tBelow, tGame.Send("touch 640 360"));
		// Chunks write their file in the frame after a change.
		tGame.Quit("wait 0.1");
		// The chosen turn (Right) is kept in the player's view: each quarter the player turned turns it once more.
		EDirection[] tTurns = { EDirection.Front, EDirection.Right, EDirection.Back, EDirection.Left };
		Assert.Equal(new[] { (int)EBlockType.Stones, (int)tTurns[(1 + tPlaced[2][0]) % 4] }, SavedBlock(tGame.dataPath, "Build", tPlaced[1]));

		// Survival, on level ground: the piece mined from under the player is placed ahead, and the count drops.
		InProcess.Survival();
		for (int i = 0; i < 60 && !InProcess.Do("drag 0 -900", "touch 640 360 0.3", "wait 0.5", "show").Contains("Slot0: 1\n"); i++)
		{
		}
		Assert.Contains("Slot0: \n", InProcess.Do("drag 0 500", "touch 640 360", "show"));
	}

	[Fact]
	public void SlotPutsItsItemInTheHandAndTheInventorySwapsAnItemIntoIt()
	{
		var tGame = new HostRunner();
		tGame.NewWorld(false, "Bar");
		tGame.Send("click Slot2");
		int[] tGrass = tGame.Place()[1];
		// The menu lists what is not in the bar.
		string tItems = tGame.Send("click ButtonInventory", "show");
		Assert.Contains("menu: InventoryMenu", tItems);
		Assert.Contains("ItemBirch: \n", tItems);
		Assert.DoesNotContain("ItemGrass", tItems);
		tItems = tGame.Send("click ItemBirch", "click ButtonBack", "click ButtonInventory", "show", "click ButtonBack");
		Assert.Contains("ItemGrass: \n", tItems);
		Assert.DoesNotContain("ItemBirch", tItems);
		int[] tBirch = tGame.Place()[1];
		tGame.Quit("wait 0.1");
		Assert.Equal((int)EBlockType.Grass, SavedBlock(tGame.dataPath, "Bar", tGrass)[0]);
		Assert.Equal((int)EBlockType.Birch, SavedBlock(tGame.dataPath, "Bar", tBirch)[0]);
	}

	/// <summary>
	/// Kind and facing of the block at pBlock in its chunk's file.
	/// </summary>
	private static int[] SavedBlock(string pDataPath, string pWorld, int[] pBlock)
	{
		int[] tOrigin = Array.ConvertAll(pBlock, c => (int)Math.Floor(c / 12f) * 12);
		JsonElement tChunk = JsonDocument.Parse(File.ReadAllText(Path.Combine(pDataPath, "Saves", pWorld, "chunk_" + string.Join(",", tOrigin)))).RootElement;
		JsonElement tKeys = tChunk.GetProperty("k");
		for (int i = 0; ; i++)
			if (tKeys[i].GetProperty("x").GetInt32() == pBlock[0] - tOrigin[0] && tKeys[i].GetProperty("y").GetInt32() == pBlock[1] - tOrigin[1]
				&& tKeys[i].GetProperty("z").GetInt32() == pBlock[2] - tOrigin[2])
				return new[] { tChunk.GetProperty("v")[i].GetProperty("t").GetInt32(), tChunk.GetProperty("v")[i].GetProperty("f").GetInt32() };
	}
}
