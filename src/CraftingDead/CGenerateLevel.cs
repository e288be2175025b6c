/*
 * Fills the world with terrain columns, rare ores, trees, plants and mushrooms, and can also fill
 * extra chunks on request. GenerateLevel picks a height grid, which is diamond-square or plain,
 * and editor mode forces plain. It then drives GenerateBlocks, which walks 12-wide chunk columns,
 * yields progress after each one, and finally grows clusters around every recorded rare block. The
 * rareMaterials map is shared state: GenerateLevel creates it, the stone loops fill it and
 * GenerateMoreRareBlocks consumes it and then nulls it. Awake must run first to fetch the world
 * and sum the rare-block weights.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using SolvoTix;
using Debug = UnityEngine.Debug;
namespace CraftingDead
{
	public class CGenerateLevel : CMonoBehaviour
	{
		[SerializeField]
		[Tooltip("Pravdepodobnost generovania stromov (0-1)")]
		private float treesProbability = 0.015f;
		[SerializeField]
		[Tooltip("Pravdepodobnost generovania travy (0-1)")]
		private float grassProbability = 0.08f;
		[SerializeField]
		[Tooltip("Pravdepodobnost generovania travy (0-1)")]
		private float mushroomProbability = 0.02f;
		[SerializeField]
		[Tooltip("Typ generovaneho sveta")]
		private CConfigTerrain.ETerrainType terrainType = CConfigTerrain.ETerrainType.Diamond;
		[SerializeField]
		[Tooltip("Kostka oznacujici center editoru")]
		private GameObject editorCenterCube;
		/// <summary>
		/// Sum of all rare-block weights. A stone roll below this value becomes a rare block
		/// instead of stone; for example, weights 0.01 and 0.02 give 0.03.
		/// </summary>
		private float totalRareBlocksProbability;
		private CWorld world;
		private CGenerateTrees treesGenerator;
		/// <summary>
		/// Maps each rare block type to its weight. Iteration order decides which type a given roll
		/// maps to in GetRareBlock.
		/// </summary>
		private Dictionary<EBlockType, float> blocksGeneratorData;
		/// <summary>
		/// Rare blocks placed during the current run, keyed by position. The map exists only
		/// between GenerateLevel and the end of GenerateMoreRareBlocks.
		/// </summary>
		private Dictionary<CPosition3, EBlockType> rareMaterials;
		private void Awake()
		{
			CInGameController inGameController = MonoSingleton<CInGameController>.Instance;
			world = inGameController.world;
			blocksGeneratorData = CConfigBlocks.blocksGeneratorData;
			treesGenerator = new CGenerateTrees(this.world);
			totalRareBlocksProbability = blocksGeneratorData.Sum(x => x.Value);
		}
		public IEnumerator GenerateLevel()
		{
			// Editor mode switches to flat terrain and shows the center marker before the debug
			// switch is checked, so these take effect even when generation is skipped.
			if (MonoSingleton<CInGameController>.Instance.gameMode == CCraftingDead.EGameMode.EditorMode)
			{
				this.terrainType = CConfigTerrain.ETerrainType.Plain;
				editorCenterCube.SetActive(true);
			}

			if (AutoSerializedAsset<CConfigDebug>.Instance.noGenerateWorld)
			{
				yield break;
			}

			// A fresh map for each run. It must exist before GenerateVerticalChunks records rare
			// blocks into it.
			rareMaterials = new Dictionary<CPosition3, EBlockType>();

			float[][] terrain;
			if (this.terrainType == CConfigTerrain.ETerrainType.Diamond)
			{
				terrain = CDiamondTerrainGenerator.DiamondSquareGrid(this.world.worldSize);
			}
			else
			{
				terrain = CPlainTerrainGenerator.PlainSquareGrid(this.world.worldSize);
			}
			// Passes each progress value from GenerateBlocks through, so the caller's coroutine
			// sees them one at a time.
			IEnumerator blocksGeneration = GenerateBlocks(terrain);
			while (blocksGeneration.MoveNext())
			{
				yield return blocksGeneration.Current;
			}
		}
		private IEnumerator GenerateBlocks(float[][] pTerrain)
		{
			int worldHalfSize = world.worldHalfSize;
			// The estimated column count divided by 100, so index / totalChunksF reaches 100 at
			// the last column when the estimate matches. For example, worldHalfSize 30 gives
			// ceil(2.5)=3, times 2 is 6, squared is 36, divided by 100 is 0.36; after 18 columns
			// the yield is 50.
			float totalChunksF = Mathf.Pow(Mathf.Ceil(worldHalfSize / 12f) * 2, 2f) / 100;
			int index = 0;
			// The chunk origins of the two world corners bound the loops, which step by 12, the
			// chunk width used throughout this class.
			CPosition3 firstChunkPos = world.GetChunkPosition(-worldHalfSize, 0, -worldHalfSize);
			CPosition3 lastChunkPos = world.GetChunkPosition(worldHalfSize, 0, worldHalfSize);
			for (int posX = firstChunkPos.x; posX <= lastChunkPos.x; posX += 12)
			{
				for (int posZ = firstChunkPos.z; posZ <= lastChunkPos.z; posZ += 12)
				{
					GenerateVerticalChunks(pTerrain, posX, posZ);
					// Pre-increment makes the first yield count one finished column. Yielding
					// after each column spreads the work over several steps of the caller.
					yield return ++index / totalChunksF;
				}
			}
			// Runs only after every column exists, so cluster blocks are written into
			// already-built stone.
			GenerateMoreRareBlocks();
		}

		// Mnozstvo a typ generovania berieme na zaklade herneho modu (Survival/Editor...)
		// Editor hra by nemala generovat stromy/minerale a travu okolo
		private void GenerateVerticalChunks(float[][] pTerrain, int pChunkPosX, int pChunkPosZ)
		{
			int size = world.worldSize;
			int worldHalfSize = world.worldHalfSize;
			// Clamps the chunk to the world. The first chunk may start before -worldHalfSize and
			// the last may run past worldHalfSize; the +1 makes that far edge inclusive.
			int beginX = pChunkPosX >= -worldHalfSize ? pChunkPosX : -worldHalfSize;
			int beginZ = pChunkPosZ >= -worldHalfSize ? pChunkPosZ : -worldHalfSize;
			int endX = Mathf.Min(pChunkPosX + 12, worldHalfSize + 1);
			int endZ = Mathf.Min(pChunkPosZ + 12, worldHalfSize + 1);

			for (int x = beginX; x < endX; x++)
			{
				for (int z = beginZ; z < endZ; z++)
				{
					int groundHeight;
					int stoneHeight;

					// pri generovani editoru nam nezalezi nato, ze to bude terenove poschadzane
					// Dovodom je chcat aby sme mali moznost zkonstruovat co najvyssiu vez,
					// co by nebolo mozne ak by sme mali teren terenove poschadzany
					if (MonoSingleton<CInGameController>.Instance.gameMode == CCraftingDead.EGameMode.EditorMode)
					{
						// Editor columns are a single grass block with no stone, so they also get
						// no rare blocks.
						groundHeight = 1;
						stoneHeight = 0;
					}
					else
					{
						// Grid indices are shifted by worldHalfSize because world x and z start at
						// -worldHalfSize. The height is rounded and kept between 8 and worldSize.
						groundHeight = Mathf.Clamp(Mathf.RoundToInt(pTerrain[x + worldHalfSize][z + worldHalfSize]), 8, size);
						// Stone fills the lower part of the column. For groundHeight 20 it is 4 to
						// 14, because integer Random.Range excludes its upper bound; grass fills
						// the rest up to groundHeight.
						stoneHeight = Random.Range(groundHeight / 5, groundHeight * 3 / 4);
					}

					for (int posY = 0; posY < stoneHeight; posY++)
					{
						float val = Random.value;
						EBlockType type = EBlockType.Stones;
						// A single roll decides both whether the block is rare and which type it
						// is, because GetRareBlock maps that same value onto the cumulative
						// weights.
						if (val < totalRareBlocksProbability)
						{
							type = GetRareBlock(val);
							rareMaterials.Add(new CPosition3(x, posY, z), type);
						}
						world.CreateBlock(type, x, posY, z, false, false, true, EDirection.Front);
					}
					for (int posY = stoneHeight; posY < groundHeight; posY++)
					{
						world.CreateBlock(EBlockType.Grass, x, posY, z, false, false, true, EDirection.Front);
					}

					if (MonoSingleton<CInGameController>.Instance.gameMode != CCraftingDead.EGameMode.EditorMode)
					{
						// Each branch rolls a new value, so grass and mushrooms are only tried
						// after the earlier rolls fail. Placement happens at groundHeight, the
						// first empty layer above the column.
						if (Random.value < treesProbability)
						{
							treesGenerator.GenerateRandomTree(x, groundHeight, z);
						}
						else if (Random.value < grassProbability)
						{
							GenerateRandomPlant(x, groundHeight, z);
						}
						else if (Random.value < mushroomProbability)
						{
							GenerateMushroom(x, groundHeight, z);
						}
					}
				}
			}

			// After each column group, points of interest are loaded around the group's center.
			// For example, x from -30 to -18 gives a center of -24.
			MonoSingletonPersistent<CCraftingDead>.Instance.storage.LoadPOI(
				MonoSingleton<CInGameController>.Instance.world,
				new CPosition3((beginX + endX) / 2, 0, (beginZ + endZ) / 2));
		}

		private void GenerateRandomPlant(int x, int y, int z)
		{
			// Range(0, 5) yields 0 to 4. An oak sapling has a 2/5 chance, wheat stage 6 has 1/5,
			// and wheat stage 4 has 2/5.
			switch (Random.Range(0, 5))
			{
				case 0:
				case 1:
					{
						world.CreateBlock(EBlockType.SaplingOak, x, y, z, false, false, true, EDirection.Front);
						break;
					}
				case 2:
					{
						world.CreateBlock(EBlockType.WheatStage6, x, y, z, false, false, true, EDirection.Front);
						break;
					}
				case 3:
				case 4:
					{
						world.CreateBlock(EBlockType.WheatStage4, x, y, z, false, false, true, EDirection.Front);
						break;
					}
			}
		}

		private void GenerateMushroom(int x, int y, int z)
		{
			// Brown and red have equal odds, since Range(0, 2) yields only 0 or 1.
			switch (Random.Range(0, 2))
			{
				case 0:
					{
						world.CreateBlock(EBlockType.MushroomBrown, x, y, z, false, false, true, EDirection.Front);
						break;
					}
				case 1:
					{
						world.CreateBlock(EBlockType.MushroomRed, x, y, z, false, false, true, EDirection.Front);
						break;
					}
			}
		}

		/// <summary>
		/// Creates and fills each listed chunk. A chunk gets plants and a ragged top only when the
		/// chunk lookup 12 units above evaluates false, so chunks with a neighbour above are filled
		/// solid. A null or empty list does nothing.
		/// </summary>
		public void FillChunks(List<CPosition3> pChunks)
		{
			if (pChunks == null || pChunks.Count == 0)
			{
				return;
			}
			foreach (var item in pChunks)
			{
				bool chunkIsAbove = world.GetChunk(item.x, item.y + 12, item.z);
				CChunk chunk = world.CreateChunk(item);
				if (!chunkIsAbove)
				{
					FillChunk(chunk, true);
				}
				else
				{
					FillChunk(chunk, false);
				}
			}
		}

		private void FillChunk(CChunk pChunk, bool pGeneratePlants)
		{
			for (int x = 0; x < 12; x++)
			{
				for (int z = 0; z < 12; z++)
				{
					// A top chunk gets a surface 8 to 11 blocks high in each column; a chunk with
					// one above is filled to the full 12.
					int maxY = pGeneratePlants ? Random.Range(8, 12) : 12;
					for (int y = 0; y < maxY; y++)
					{
						CPosition3 localPos = new CPosition3(x, y, z);
						// Positions outside the world are skipped, so chunks on the edge stay
						// partly empty.
						if (!world.IsPositionInWorld(localPos + pChunk.position))
						{
							continue;
						}

						// Each block is ground or stone with equal odds.
						EBlockType type = Random.value < 0.5f ? EBlockType.Ground : EBlockType.Stones;
						pChunk.AddBlock(type, localPos, EDirection.Front);
					}
					if (pGeneratePlants)
					{
						if (Random.value < grassProbability)
						{
							// The plant goes on the first empty layer, maxY above the chunk base,
							// and uses world coordinates.
							GenerateRandomPlant(pChunk.position.x + x, pChunk.position.y + maxY, pChunk.position.z + z);
						}
					}
				}
			}
		}

		/// <summary>
		/// Grows each recorded rare block into up to five neighbours, x+1, x-1, z+1, z-1 and y-1,
		/// each with an 80% chance. The offsets are applied in steps: +1 then -2 reaches x-1, and x
		/// is reset before z moves. Nothing is added above the rare block.
		/// </summary>
		private void GenerateMoreRareBlocks()
		{
			foreach (var pair in rareMaterials)
			{
				CPosition3 pos = pair.Key;
				pos.x++;
				if (Random.value <= 0.8f)
				{
					world.CreateBlock(pair.Value, pos, true, true, true, EDirection.Front);
				}
				pos.x -= 2;
				if (Random.value <= 0.8f)
				{
					world.CreateBlock(pair.Value, pos, true, true, true, EDirection.Front);
				}
				pos.x = pair.Key.x;
				pos.z++;
				if (Random.value <= 0.8f)
				{
					world.CreateBlock(pair.Value, pos, true, true, true, EDirection.Front);
				}
				pos.z -= 2;
				if (Random.value <= 0.8f)
				{
					world.CreateBlock(pair.Value, pos, true, true, true, EDirection.Front);
				}
				pos.z = pair.Key.z;
				pos.y--;
				if (Random.value <= 0.8f)
				{
					world.CreateBlock(pair.Value, pos, true, true, true, EDirection.Front);
				}
			}
			// Releases the map after use. A later GenerateLevel creates a new one.
			rareMaterials = null;
		}

		/// <summary>
		/// Adds up the weights in order and returns the first type whose running sum reaches the
		/// roll. With A at 0.01 and B at 0.02, a roll of 0.005 gives A and 0.02 gives B. It returns
		/// None only for rolls above the total, which the caller's check excludes.
		/// </summary>
		private EBlockType GetRareBlock(float pRandomValue)
		{
			float probability = 0f;
			foreach (var block in blocksGeneratorData)
			{
				probability += block.Value;
				if (pRandomValue <= probability)
				{
					return block.Key;
				}
			}
			return EBlockType.None;
		}
	}
}
