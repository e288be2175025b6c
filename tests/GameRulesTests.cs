using System.Linq;
using CraftingDead;
using Xunit;

/// <summary>
/// The game's rules that need no scene: damage, the block table, the terrain grids.
/// </summary>
public class GameRulesTests
{
	[Fact]
	public void DamageIsCutByArmorHealingStopsAtTheStartAndDeathHoldsAtZero()
	{
		var handler = new CDamageHandler(100, 100, EDamageType.DamageWood);

		// Only the amount for the handler's own material counts; armor 100 leaves 25/125 of it.
		handler.Damage(new DamageInfo(90, 40, 90, 90));
		Assert.Equal(92, handler.health);
		handler.LoseArmor(100);
		handler.Damage(30);
		Assert.Equal(62, handler.health);

		handler.GainHealth(1000);
		Assert.Equal(100, handler.health);

		handler.Damage(500);
		Assert.Equal(0, handler.health);
		Assert.True(handler.dead);
		handler.GainHealth(5);
		Assert.Equal(5, handler.health);
		// A copy keeps the original's maximum, so it heals back up to it.
		var copy = new CDamageHandler(handler);
		copy.GainHealth(1000);
		Assert.Equal(100, copy.health);

		var immortal = new CDamageHandler(10, 0, EDamageType.DamageEnemy, true);
		immortal.Damage(50);
		Assert.True(immortal.alive);
	}

	[Fact]
	public void BlockTableGivesEnduranceSolidityShapesWeaponsAndMaterials()
	{
		UnityEngine.Engine.Reset();

		// Endurance is the block's health: hit points climb with hardness.
		Assert.Equal(1, CConfigBlocks.GetBlockData(EBlockType.Leafs1).endurance);
		Assert.Equal(1000, CConfigBlocks.GetBlockData(EBlockType.GreyBrick).endurance);
		Assert.Equal(1000, new CBlock(null, EBlockType.GreyBrick, new CPosition3(), EDirection.Front).damageHandler.health);

		// Plants are walked through; every other kind is solid.
		Assert.True(CConfigBlocks.GetBlockData(EBlockType.Stones).isSolid);
		Assert.False(CConfigBlocks.GetBlockData(EBlockType.Deadbush).isSolid);

		// Shapes that are not full cubes let the faces behind them be seen.
		foreach (var type in new[] { EBlockType.HalfStone, EBlockType.StairBigOak, EBlockType.Axe, EBlockType.MushroomRed, EBlockType.Leafs2 })
		{
			Assert.True(CConfigBlocks.GetBlockData(type).hasEmptySpaces, type.ToString());
		}
		Assert.False(CConfigBlocks.GetBlockData(EBlockType.Grass).hasEmptySpaces);

		// Tools are weapons with their own reach and damage; anything else deals no weapon damage.
		Assert.Equal(EBlockCategory.Weapon, CConfigBlocks.GetBlockData(EBlockType.PickAxe).category);
		Assert.Equal(4f, CConfigBlocks.GetBlockData(EBlockType.PickAxe).range);
		Assert.Equal(3f, CConfigBlocks.GetBlockData(EBlockType.Stones).range);
		Assert.Equal(4, CConfigBlocks.GetWeaponDamageInfo(EBlockType.Hammer).damageHard);
		Assert.Equal(0, CConfigBlocks.GetWeaponDamageInfo(EBlockType.Stones).damageHard);

		Assert.Equal(EDamageType.DamageWood, CConfigBlocks.GetDamageType(EBlockType.Bookshelf));
		Assert.Equal(EDamageType.DamageHard, CConfigBlocks.GetDamageType(EBlockType.Gold));
		Assert.Equal(EDamageType.DamageSoft, CConfigBlocks.GetDamageType(EBlockType.Shovel));
		Assert.Equal(EDamageType.DamageEnemy, CConfigBlocks.GetDamageType());
	}

	[Fact]
	public void TerrainGridsCoverTheWholeWorld()
	{
		float[][] hills = CDiamondTerrainGenerator.DiamondSquareGrid(65);
		float[][] plain = CPlainTerrainGenerator.PlainSquareGrid(17);

		Assert.Equal(65, hills.Length);
		foreach (float[] row in hills)
		{
			Assert.Equal(65, row.Length);
			Assert.DoesNotContain(0f, row);
		}
		Assert.InRange(hills[64][0], 8f, 9f);
		Assert.Null(CDiamondTerrainGenerator.DiamondSquareGrid(65, 9f, 8f, 6f));
		// A size that is not a power of two plus one is covered too.
		float[][] odd = CDiamondTerrainGenerator.DiamondSquareGrid(50);
		for (int i = 0; i < 50; i++)
		{
			Assert.DoesNotContain(0f, odd[i].Take(50));
		}

		Assert.Equal(17, plain.Length);
		Assert.All(plain, row => Assert.Equal(17, row.Length));
		Assert.All(plain, row => Assert.All(row, height => Assert.Equal(1f, height)));
	}
}
