/*
 * Holds the static tables that describe each block type: rendering data (atlas tile positions, or
 * a named object for the four tools), category, damage type, weapon damage values, and a small
 * float table for five block kinds. The static constructor stamps each block data object with its
 * own key before any member can be used. Lookups go through TryGetValue and never throw for an
 * unknown type. Reference results come back null, and enum and struct results come back as their
 * zero value. Only GetDamageType treats EBlockType.None specially, mapping it to DamageEnemy.
 */
using System.Collections.Generic;
using PrefabEvolution;
using UnityEngine;

/// <summary>
/// Static interface that describes textures which will be used for each block by each block id.
/// </summary>

namespace CraftingDead
{
  	/// <summary>
  	/// The blocks and categories tables list the same 40 block types, and damageTypes covers all of
  	/// them except the four tools. A type left out of categories reads as the zero category, and
  	/// one left out of damageTypes reads as the zero damage type; neither raises an error.
  	/// </summary>
  	public static class CConfigBlocks
	{
    /// <summary>
    /// Equals 1/16, so the half size below works out to 0.03125.
    /// </summary>
    public const float C_TILE_SIZE = 0.0625f;
    public const float C_TILE_HALF_SIZE = C_TILE_SIZE/2;

    /// <summary>
    /// For every BlockType here we have atlas offset of the block or offsets of the block top, block side and block bottom
    /// </summary>
    /// 
    private static readonly Dictionary<EBlockType, CBlockDataBase> blocks = new Dictionary<EBlockType, CBlockDataBase> {
            {EBlockType.Stones, new C1TextureBlockData(new CPosition2(0, 3), pEndurance : 40, pIsSolid : true, pTransparent : false, pRange:3)},
            {EBlockType.Ground, new C1TextureBlockData(new CPosition2(1, 0), pEndurance : 10, pIsSolid : true, pTransparent : false, pRange:3)},

            {EBlockType.HalfStone, new C1HalfTextureBlockData(new CPosition2(0, 3), pEndurance : 40, pIsSolid : true, pTransparent : true, pRange:3)},
            {EBlockType.StairStone, new C1StairTextureBlockData(new CPosition2(0, 3), pEndurance : 40, pIsSolid : true, pTransparent : true, pRange:3)},
            
            {EBlockType.StairBigOak, new C1StairTextureBlockData(new CPosition2(0, 5), pEndurance : 30, pIsSolid : true, pTransparent : true, pRange:3)},

            {EBlockType.Leafs1, new C1TextureBlockData(new CPosition2(1, 1), pEndurance : 1, pIsSolid : true, pTransparent : false, pRange:3)},
            {EBlockType.Leafs2, new C1TextureBlockData(new CPosition2(2, 1), pEndurance : 1, pIsSolid : true, pTransparent : true, pRange:3)},
            {EBlockType.Leafs3, new C1TextureBlockData(new CPosition2(3, 1), pEndurance : 1, pIsSolid : true, pTransparent : false, pRange:3)},

            {EBlockType.Grass, new C3TexturesBlockData(new CPosition2(1, 1), new CPosition2(0, 0), new CPosition2(1, 0), pEndurance : 5, pIsSolid : true, pTransparent : false, pRange:3)},

            {EBlockType.Oak, new C3TexturesBlockData(new CPosition2(3, 0), new CPosition2(2, 0), new CPosition2(3, 0), pEndurance : 10, pIsSolid : true, pTransparent : false, pRange:3)},
            {EBlockType.BigOak, new C3TexturesBlockData(new CPosition2(1, 4), new CPosition2(0, 4), new CPosition2(1, 4), pEndurance : 10, pIsSolid : true, pTransparent : false, pRange:3)},
            {EBlockType.Birch, new C3TexturesBlockData(new CPosition2(3, 4), new CPosition2(2, 4), new CPosition2(3, 4), pEndurance : 10, pIsSolid : true, pTransparent : false, pRange:3)},
            {EBlockType.TreeJungle, new C3TexturesBlockData(new CPosition2(5, 4), new CPosition2(4, 4), new CPosition2(5, 4), pEndurance : 10, pIsSolid : true, pTransparent : false, pRange:3)},
            {EBlockType.Spruce, new C3TexturesBlockData(new CPosition2(7, 4), new CPosition2(6, 4), new CPosition2(7, 4), pEndurance : 10, pIsSolid : true, pTransparent : false, pRange:3)},

            {EBlockType.DarkMaterial, new C1TextureBlockData (new CPosition2(1, 3), pEndurance : 15, pIsSolid : true, pTransparent : false, pRange:3)},
            {EBlockType.Sapphire, new C1TextureBlockData (new CPosition2(2, 3), pEndurance : 30, pIsSolid : true, pTransparent : false, pRange:3)},
            {EBlockType.Smaragd, new C1TextureBlockData (new CPosition2(3, 3), pEndurance : 60, pIsSolid : true, pTransparent : false, pRange:3)},
            {EBlockType.Gold, new C1TextureBlockData(new CPosition2(0, 2), pEndurance : 100, pIsSolid : true, pTransparent : false, pRange:3)},
            {EBlockType.Lava, new C1TextureBlockData(new CPosition2(1, 2), pEndurance : 200, pIsSolid : true, pTransparent : false, pRange:3)},
            {EBlockType.RedBrick, new C1TextureBlockData(new CPosition2(2, 2), pEndurance : 500, pIsSolid : true, pTransparent : false, pRange:3)},
            {EBlockType.GreyBrick, new C1TextureBlockData(new CPosition2(3, 2), pEndurance : 1000, pIsSolid : true, pTransparent : false, pRange:3)},

            {EBlockType.Clay, new C1TextureBlockData(new CPosition2(5, 0), pEndurance : 200, pIsSolid : true, pTransparent : false, pRange:3)},

            {EBlockType.Bookshelf, new C3TexturesBlockData(new CPosition2(4, 0), new CPosition2(4, 5), new CPosition2(4, 5), pEndurance : 10, pIsSolid : true, pTransparent : false, pRange:3)},

            {EBlockType.Melon, new C3TexturesBlockData(new CPosition2(8, 3), new CPosition2(7, 3), new CPosition2(8, 3), pEndurance : 5, pIsSolid : true, pTransparent : false, pRange:3)},

            {EBlockType.PlankBigOak, new C1TextureBlockData(new CPosition2(0, 5), pEndurance : 30, pIsSolid : true, pTransparent : false, pRange:3)},
            {EBlockType.PlankBirch, new C1TextureBlockData(new CPosition2(1, 5), pEndurance : 30, pIsSolid : true, pTransparent : false, pRange:3)},
            {EBlockType.PlankJungle, new C1TextureBlockData(new CPosition2(2, 5), pEndurance : 30, pIsSolid : true, pTransparent : false, pRange:3)},
            {EBlockType.PlankOak, new C1TextureBlockData(new CPosition2(3, 5), pEndurance : 30, pIsSolid : true, pTransparent : false, pRange:3)},
            {EBlockType.PlankSpruce, new C1TextureBlockData(new CPosition2(4, 5), pEndurance : 30, pIsSolid : true, pTransparent : false, pRange:3)},

            {EBlockType.Hammer, new CGameObjectBlockData("Hammer", pEndurance : 10, pIsSolid : true, pTransparent : true, pRange: 2)},
            {EBlockType.PickAxe, new CGameObjectBlockData("PickAxe", pEndurance : 10, pIsSolid : true, pTransparent : true, pRange: 4)},
            {EBlockType.Shovel, new CGameObjectBlockData("Shovel", pEndurance : 10, pIsSolid : true, pTransparent : true, pRange: 3)},
            {EBlockType.Axe, new CGameObjectBlockData("Axe", pEndurance : 10, pIsSolid : true, pTransparent : true, pRange: 2)},

     //      DIAGONAL

            {EBlockType.Deadbush, new C1DiagonalTexturesBlockData(new CPosition2(0, 7), pEndurance : 1, pIsSolid : false, pTransparent : true, pRange: 3)},
            {EBlockType.SaplingOak, new C1DiagonalTexturesBlockData(new CPosition2(2, 7), pEndurance : 1, pIsSolid : false, pTransparent : true, pRange: 3)},
            {EBlockType.WheatStage4, new C1DiagonalTexturesBlockData(new CPosition2(3, 7), pEndurance : 1, pIsSolid : false, pTransparent : true, pRange:3)},
            {EBlockType.WheatStage6, new C1DiagonalTexturesBlockData(new CPosition2(4, 7), pEndurance : 1, pIsSolid : false, pTransparent : true, pRange: 3)},
            {EBlockType.WheatStage7, new C1DiagonalTexturesBlockData(new CPosition2(5, 7), pEndurance : 1, pIsSolid : false, pTransparent : true, pRange: 3)},
            {EBlockType.MushroomBrown, new C1DiagonalTexturesBlockData(new CPosition2(4, 9), pEndurance : 1, pIsSolid : false, pTransparent : true, pRange: 3)},
            {EBlockType.MushroomRed, new C1DiagonalTexturesBlockData(new CPosition2(5, 9), pEndurance : 1, pIsSolid : false, pTransparent : true, pRange: 3)},
        };

    /// <summary>
    /// Unlike the other tables this one is public, so callers read it directly rather than through
    /// a getter. Only the five listed types have a value, each 0.005. Reading it runs the static
    /// constructor like any other member.
    /// </summary>
    public static readonly Dictionary<EBlockType, float> blocksGeneratorData = new Dictionary<EBlockType, float> {
            { EBlockType.DarkMaterial, 0.005f }, { EBlockType.Sapphire, 0.005f }, { EBlockType.Smaragd, 0.005f },
            { EBlockType.Gold, 0.005f }, { EBlockType.Lava, 0.005f },
        };

    /// <summary>
    /// Source for GetBlockCategory and IsBlockCategory. The plants and mushrooms are DIAGONAL, the
    /// four tools are HAND, the half block and both stairs are A32, and every other block is
    /// DEFAULT.
    /// </summary>
    private static readonly Dictionary<EBlockType, EBlockCategory> categories = new Dictionary<EBlockType, EBlockCategory> {
            {EBlockType.Stones, EBlockCategory.DEFAULT},
            {EBlockType.Ground, EBlockCategory.DEFAULT},

            {EBlockType.HalfStone, EBlockCategory.A32},
            {EBlockType.StairBigOak, EBlockCategory.A32},
            {EBlockType.StairStone, EBlockCategory.A32},

            {EBlockType.Leafs1, EBlockCategory.DEFAULT},
            {EBlockType.Leafs2, EBlockCategory.DEFAULT},
            {EBlockType.Leafs3, EBlockCategory.DEFAULT},

            {EBlockType.Grass, EBlockCategory.DEFAULT},

            {EBlockType.Oak, EBlockCategory.DEFAULT},
            {EBlockType.BigOak, EBlockCategory.DEFAULT},
            {EBlockType.Birch, EBlockCategory.DEFAULT},
            {EBlockType.TreeJungle, EBlockCategory.DEFAULT},
            {EBlockType.Spruce, EBlockCategory.DEFAULT},

            {EBlockType.DarkMaterial, EBlockCategory.DEFAULT},
            {EBlockType.Sapphire, EBlockCategory.DEFAULT},
            {EBlockType.Smaragd, EBlockCategory.DEFAULT},
            {EBlockType.Gold, EBlockCategory.DEFAULT},
            {EBlockType.Lava, EBlockCategory.DEFAULT},
            {EBlockType.RedBrick, EBlockCategory.DEFAULT},
            {EBlockType.GreyBrick, EBlockCategory.DEFAULT},

            {EBlockType.Clay, EBlockCategory.DEFAULT},

            {EBlockType.Bookshelf, EBlockCategory.DEFAULT},

            {EBlockType.Melon, EBlockCategory.DEFAULT},

            {EBlockType.PlankBigOak, EBlockCategory.DEFAULT},
            {EBlockType.PlankBirch, EBlockCategory.DEFAULT},
            {EBlockType.PlankJungle, EBlockCategory.DEFAULT},
            {EBlockType.PlankOak, EBlockCategory.DEFAULT},
            {EBlockType.PlankSpruce, EBlockCategory.DEFAULT},

            {EBlockType.Hammer, EBlockCategory.HAND},
            {EBlockType.PickAxe, EBlockCategory.HAND},
            {EBlockType.Shovel, EBlockCategory.HAND},
            {EBlockType.Axe, EBlockCategory.HAND},

    //      DIAGONAL

             {EBlockType.Deadbush, EBlockCategory.DIAGONAL},
             {EBlockType.SaplingOak, EBlockCategory.DIAGONAL},
             {EBlockType.WheatStage4, EBlockCategory.DIAGONAL},
             {EBlockType.WheatStage6, EBlockCategory.DIAGONAL},
             {EBlockType.WheatStage7, EBlockCategory.DIAGONAL},
             {EBlockType.MushroomBrown, EBlockCategory.DIAGONAL},
             {EBlockType.MushroomRed, EBlockCategory.DIAGONAL},
        };

    /// <summary>
    /// Only the four tools have an entry. DamageInfo is a struct, so GetWeaponDamageInfo hands out
    /// copies and altering a returned value leaves the stored entry as it is.
    /// </summary>
    private static readonly Dictionary<EBlockType, DamageInfo> weaponDamages = new Dictionary<EBlockType, DamageInfo> {
            {EBlockType.Hammer, new DamageInfo(1, 1, 4, 2, 0.15f)},
            {EBlockType.PickAxe, new DamageInfo(2, 1, 3, 3, 0.10f)},
            {EBlockType.Shovel, new DamageInfo(4, 1, 2, 1, 0.30f)},
            {EBlockType.Axe, new DamageInfo(1, 4, 1, 4, 0.15f)},
        };

    /// <summary>
    /// The four tools have no entry here, so GetDamageType returns the zero value of EDamageType
    /// for them. Plants, soil, clay and melon are soft. Logs, planks, the oak stair and the
    /// bookshelf are wood. The stone shapes, DarkMaterial through Lava, and both bricks are hard.
    /// </summary>
    private static readonly Dictionary<EBlockType, EDamageType> damageTypes = new Dictionary<EBlockType, EDamageType> {
            {EBlockType.Leafs1, EDamageType.DamageSoft},
            {EBlockType.Leafs2, EDamageType.DamageSoft},
            {EBlockType.Leafs3, EDamageType.DamageSoft},
            {EBlockType.Ground, EDamageType.DamageSoft},
            {EBlockType.Grass, EDamageType.DamageSoft},
            {EBlockType.Deadbush, EDamageType.DamageSoft},
            {EBlockType.SaplingOak, EDamageType.DamageSoft},
            {EBlockType.WheatStage4, EDamageType.DamageSoft},
            {EBlockType.WheatStage6, EDamageType.DamageSoft},
            {EBlockType.WheatStage7, EDamageType.DamageSoft},
            {EBlockType.MushroomBrown, EDamageType.DamageSoft},
            {EBlockType.MushroomRed, EDamageType.DamageSoft},
            {EBlockType.Clay, EDamageType.DamageSoft},
            {EBlockType.Melon, EDamageType.DamageSoft},

            {EBlockType.StairBigOak, EDamageType.DamageWood},
            {EBlockType.Oak, EDamageType.DamageWood},
            {EBlockType.BigOak, EDamageType.DamageWood},
            {EBlockType.Birch, EDamageType.DamageWood},
            {EBlockType.TreeJungle, EDamageType.DamageWood},
            {EBlockType.Spruce, EDamageType.DamageWood},
            {EBlockType.PlankBigOak, EDamageType.DamageWood},
            {EBlockType.PlankBirch, EDamageType.DamageWood},
            {EBlockType.PlankJungle, EDamageType.DamageWood},
            {EBlockType.PlankOak, EDamageType.DamageWood},
            {EBlockType.PlankSpruce, EDamageType.DamageWood},
            {EBlockType.Bookshelf, EDamageType.DamageWood},

            {EBlockType.Stones, EDamageType.DamageHard},
            {EBlockType.HalfStone, EDamageType.DamageHard},
            {EBlockType.StairStone, EDamageType.DamageHard},
            {EBlockType.DarkMaterial, EDamageType.DamageHard},
            {EBlockType.Sapphire, EDamageType.DamageHard},
            {EBlockType.Smaragd, EDamageType.DamageHard},
            {EBlockType.Gold, EDamageType.DamageHard},
            {EBlockType.Lava, EDamageType.DamageHard},
            {EBlockType.RedBrick, EDamageType.DamageHard},
            {EBlockType.GreyBrick, EDamageType.DamageHard},
   	};

		/// <summary>
		/// Sets the type of every block data.
		/// </summary>
		static CConfigBlocks ()
		{
			// Static field initializers run in textual order before this body, so blocks is
			// already filled here. The block data constructors above are never passed their type,
			// so this loop is the only place it gets set, and it always matches the key the object
			// is stored under.
			foreach ( KeyValuePair<EBlockType, CBlockDataBase> pair in blocks )
			{
				// Writing to the value is allowed during enumeration because the dictionary itself
				// is not changed. It compiles only because CBlockDataBase is a reference type, so
				// every caller of GetBlockData shares this same object.
				pair.Value.type = pair.Key;
			}
		}

		/// <summary>
		/// Gets the block data.
		/// </summary>
		/// <returns>The block data.</returns>
		public static CBlockDataBase GetBlockData ( EBlockType pBlockType )
		{
			CBlockDataBase lData;

			// Returns the instance held in the table, not a copy, so a change made through it
			// shows up in every later lookup of that type.
			if ( blocks.TryGetValue ( pBlockType, out lData ) ) return lData;

			// Any type not in blocks, such as EBlockType.None, gives null, so callers must test
			// the result before using it.
			return null;
		}

		/// <summary>
		/// Gets the type of the damage.
		/// </summary>
		/// <returns>The damage type.</returns>
		/// <param name="pBlockType">P block type.</param>
		public static EDamageType GetDamageType ( EBlockType pBlockType = EBlockType.None )
		{
			// None is also the parameter's default, so a call with no argument reports
			// DamageEnemy. This check has to come first because None has no entry in damageTypes.
			if ( pBlockType == EBlockType.None ) return EDamageType.DamageEnemy;

			EDamageType lData;

			// The bool result is ignored. On a miss lData is set to default, which for Hammer,
			// PickAxe, Shovel and Axe is the EDamageType member with value zero.
			damageTypes.TryGetValue ( pBlockType, out lData );

			return lData;
		}

		/// <summary>
		/// Gets the block sprite.
		/// </summary>
		/// <returns>The block sprite.</returns>
		/// <param name="pBlockType">P type block.</param>
		public static Sprite GetBlockSprite ( EBlockType pBlockType )
		{
			CBlockDataBase lData;

			// Reads sprite from the same shared data object that GetBlockData returns.
			if ( blocks.TryGetValue ( pBlockType, out lData ) )
			{
				return lData.sprite;
			}

			// Unlisted types, such as None, give null here just as in GetBlockData.
			return null;
		}

		/// <summary>
		/// Gets the block category.
		/// </summary>
		/// <returns>The block category.</returns>
		/// <param name="pBlockType">P block type.</param>
		public static EBlockCategory GetBlockCategory ( EBlockType pBlockType )
		{
			EBlockCategory lData;

			// As in GetDamageType, the bool result is ignored. An unlisted type such as None gets
			// the zero value of EBlockCategory.
			categories.TryGetValue ( pBlockType, out lData );

			return lData;
		}

		/// <summary>
		/// Determines whether this instance is block category the specified blockType blockCategory.
		/// </summary>
		/// <returns><c>true</c> if this instance is block category the specified blockType blockCategory; otherwise, <c>false</c>.</returns>
		/// <param name="pBlockType">P block type.</param>
		/// <param name="pBlockCategory">P block category.</param>
		public static bool IsBlockCategory ( EBlockType pBlockType, EBlockCategory pBlockCategory )
		{
			// Because a miss falls back to the zero category, an unlisted type compares equal to
			// whichever EBlockCategory member has value zero. For example, IsBlockCategory(Hammer,
			// HAND) is true, while IsBlockCategory(Stones, HAND) is false because Stones is
			// DEFAULT.
			return GetBlockCategory ( pBlockType ) == pBlockCategory;
		}

		/// <summary>
		/// Gets the weapon damage info.
		/// </summary>
		/// <returns>The weapon damage info.</returns>
		/// <param name="pWeapon">P weapon.</param>
		public static DamageInfo GetWeaponDamageInfo ( EBlockType pWeapon )
		{
			DamageInfo lData;

			// An all-zero DamageInfo for every kind other than the four tools.
			if ( weaponDamages.TryGetValue ( pWeapon, out lData ) ) return lData;

			// Either branch hands back a struct value, so the result is never null and needs no
			// null check.
			return default(DamageInfo);
		}
	}

}
