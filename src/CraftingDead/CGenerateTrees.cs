/*
 * Places trees made of a trunk column topped with stacked diamond-shaped leaf layers, and
 * remembers trunk positions so trees keep apart. GenerateRandomTree skips any spot whose 3x3
 * neighbourhood already holds a trunk. It then picks a size from treeTypes plus random log and
 * leaf blocks and calls GenerateTree, which writes the blocks and marks the trunk in treesMap.
 * treesMap is indexed from 0 after shifting world coordinates by worldHalfSize.
 */
using SolvoTix;
using UnityEngine;
namespace CraftingDead
{
	public class CGenerateTrees
	{
		public static readonly EBlockType[] leafsBlocks = new[]
		{
			EBlockType.Leafs1,
			EBlockType.Leafs2,
			EBlockType.Leafs3
		};
		public static readonly EBlockType[] logBlocks = new[]
		{
			EBlockType.Oak,
			EBlockType.BigOak,
			EBlockType.Birch,
			EBlockType.TreeJungle,
			EBlockType.Spruce
		};
		/// <summary>
		/// Each pair holds a trunk height and the amount by which the leaf layer radius shrinks per
		/// layer. GetTreeType treats indices 0-4 as small (heights 1-4), 5-7 as medium (heights
		/// 5-6) and 8 onward as big (heights 6-12).
		/// </summary>
		public static readonly Tuple<int, int>[] treeTypes = new[]
		{
			new Tuple<int, int>(1, 1),
			new Tuple<int, int>(2, 1),

			new Tuple<int, int>(3, 1),
			new Tuple<int, int>(4, 1),
			new Tuple<int, int>(4, 2),
			new Tuple<int, int>(5, 1),
			new Tuple<int, int>(5, 2),

			new Tuple<int, int>(6, 1),
			new Tuple<int, int>(6, 2),
			new Tuple<int, int>(7, 1),
			new Tuple<int, int>(7, 2),
			new Tuple<int, int>(8, 1),
			new Tuple<int, int>(8, 2),
			new Tuple<int, int>(9, 1),
			new Tuple<int, int>(9, 2),
			new Tuple<int, int>(10, 1),
			new Tuple<int, int>(10, 2),
			new Tuple<int, int>(11, 1),
			new Tuple<int, int>(11, 2),
			new Tuple<int, int>(12, 1),
			new Tuple<int, int>(12, 2)
		};

		/// <summary>
		/// True where a trunk was placed, at the world coordinate plus worldHalfSize.
		/// </summary>
		private bool[,] treesMap;
		private CWorld world;
		private float smallTreeProbability = 0.6f;
		private float mediumTreeProbability = 0.25f;

		public CGenerateTrees(CWorld pWorld)
		{
			this.world = pWorld;
			this.treesMap = new bool[pWorld.worldSize, pWorld.worldSize];
		}
		/// <summary>
		/// True if any trunk lies in the 3x3 square centered on the given world position;
		/// neighbours outside the map count as no tree.
		/// </summary>
		public bool IsTreeNear(int x, int z)
		{
			x += world.worldHalfSize;
			z += world.worldHalfSize;
			int worldSize = world.worldSize;
			return IsTree(x + 1, z + 1, worldSize)
				|| IsTree(x, z + 1, worldSize)
				|| IsTree(x - 1, z + 1, worldSize)
				|| IsTree(x + 1, z, worldSize)
				|| IsTree(x, z, worldSize)
				|| IsTree(x - 1, z, worldSize)
				|| IsTree(x + 1, z - 1, worldSize)
				|| IsTree(x, z - 1, worldSize)
				|| IsTree(x - 1, z - 1, worldSize);
		}
		public bool IsTree(int x, int z, int pWorldSize)
		{
			if (x < 0 || x >= pWorldSize || z < 0 || z >= pWorldSize)
			{
				return false;
			}
			return treesMap[x, z];
		}
		private Tuple<int, int> GetTreeType()
		{
			// One roll picks the class: 60% small, 25% medium, 15% big.
			float value = Random.value;
			// Small tree
			if (value <= this.smallTreeProbability)
			{
				// Integer Range excludes its upper bound, so this returns indices 0 to 4.
				return treeTypes[UnityEngine.Random.Range(0, 5)];
			}
			// Medium tree
			if (value <= this.smallTreeProbability + this.mediumTreeProbability)
			{
				return treeTypes[UnityEngine.Random.Range(5, 8)];
			}
			// Big tree
			return treeTypes[UnityEngine.Random.Range(8, treeTypes.Length)];
		}
		public void GenerateRandomTree(int x, int y, int z)
		{
			// A debug switch turns off all random trees, while direct calls to GenerateTree still
			// work.
			if (AutoSerializedAsset<CConfigDebug>.Instance.noGenerateTrees)
			{
				return;
			}

			if (IsTreeNear(x, z))
			{
				return;
			}
			Tuple<int, int> typeTuple = GetTreeType();
			EBlockType logBlock = logBlocks.RandomValue();
			EBlockType leafsBlock = leafsBlocks.RandomValue();
			GenerateTree(x, y, z, typeTuple.Item1, typeTuple.Item2, logBlock, leafsBlock);
		}
		/// <summary>
		/// Overload that places the trunk base at world.GetHeight for the column. Note the argument
		/// order: x, z, then height.
		/// </summary>
		public void GenerateTree(int x, int z, int pHeight, int pLeafsDifHeight, EBlockType pTrunkType, EBlockType pLeafsType)
		{
			int y = world.GetHeight(x, z);
			GenerateTree(x, y, z, pHeight, pLeafsDifHeight, pTrunkType, pLeafsType);
		}
		public void GenerateTree(int x, int y, int z, int pTrunkHeight, int pLeafsDifHeight, EBlockType pTrunkType, EBlockType pLeafsType)
		{
			// The trunk fills y up to y+pTrunkHeight-1 and leaves y one above its top. For
			// example, y=10 and height 5 give blocks 10 to 14, and y ends at 15.
			for (int height = y + pTrunkHeight; y < height; y++)
			{
				world.CreateBlock(pTrunkType, x, y, z, true, true, true, EDirection.Front);
			}

			// The leaf radius is the trunk height minus 0 to 3, but at least 1; trunk 5 gives a
			// radius of 2 to 5.
			int leafsHeight = pTrunkHeight - UnityEngine.Random.Range(0, 4);
			if (leafsHeight < 1)
			{
				leafsHeight = 1;
			}
			// Trunks taller than 2 get a sparse leaf layer at the trunk top (y-1), where each cell
			// has a 1 in 4 chance. y is restored afterwards so the solid layers start above the
			// trunk.
			if (pTrunkHeight > 2)
			{
				y--;

				for (int i = -leafsHeight; i <= leafsHeight; i++)
				{
					if (Random.Range(0, 4) == 0)
					{
						world.CreateBlock(pLeafsType, x, y, z + i, true, false, true, EDirection.Front);
					}
				}

				// The row at distance j along x has half-width leafsHeight-j, which forms a
				// diamond; for radius 3 the half-widths are 2, 1, 0. Both z+k and z-k are written,
				// so the k=0 cell is tried twice.
				int rowHalfWidth = leafsHeight - 1;
				for (int j = 1; j <= leafsHeight; j++)
				{
					for (int k = -rowHalfWidth; k <= rowHalfWidth; k++)
					{
						if (Random.Range(0, 4) == 0)
						{
							world.CreateBlock(pLeafsType, x + j, y, z + k, true, false, true, EDirection.Front);
						}
						if (Random.Range(0, 4) == 0)
						{
							world.CreateBlock(pLeafsType, x + j, y, z - k, true, false, true, EDirection.Front);
						}
						if (Random.Range(0, 4) == 0)
						{
							world.CreateBlock(pLeafsType, x - j, y, z + k, true, false, true, EDirection.Front);
						}
						if (Random.Range(0, 4) == 0)
						{
							world.CreateBlock(pLeafsType, x - j, y, z - k, true, false, true, EDirection.Front);
						}
					}
					rowHalfWidth--;
				}
				y++;
			}

			// Solid layers are stacked upward, each with a radius smaller by pLeafsDifHeight,
			// until the radius reaches zero or below. Radius 5 with a step of 2 gives layers of 5,
			// 3 and 1.
			for (; leafsHeight > 0; leafsHeight -= pLeafsDifHeight)
			{
				for (int i = -leafsHeight; i <= leafsHeight; i++)
				{
					world.CreateBlock(pLeafsType, x, y, z + i, true, false, true, EDirection.Front);
				}

				int rowHalfWidth = leafsHeight - 1;
				for (int j = 1; j <= leafsHeight; j++)
				{
					for (int k = -rowHalfWidth; k <= rowHalfWidth; k++)
					{
						world.CreateBlock(pLeafsType, x + j, y, z + k, true, false, true, EDirection.Front);
						world.CreateBlock(pLeafsType, x + j, y, z - k, true, false, true, EDirection.Front);
						world.CreateBlock(pLeafsType, x - j, y, z + k, true, false, true, EDirection.Front);
						world.CreateBlock(pLeafsType, x - j, y, z - k, true, false, true, EDirection.Front);
					}
					// One extra leaf per row sits just outside the diamond edge, where |dx|+|dz|
					// equals the radius plus 1, in a randomly chosen quadrant, to roughen the
					// outline.
					switch (Random.Range(0, 4))
					{
						case 0:
						{
							world.CreateBlock(pLeafsType, x + j, y, z + leafsHeight - j + 1, true, false, true, EDirection.Front);
							break;
						}
						case 1:
						{
							world.CreateBlock(pLeafsType, x - j, y, z + leafsHeight - j + 1, true, false, true, EDirection.Front);
							break;
						}
						case 2:
						{
							world.CreateBlock(pLeafsType, x + j, y, z - leafsHeight + j - 1, true, false, true, EDirection.Front);
							break;
						}
						case 3:
						{
							world.CreateBlock(pLeafsType, x - j, y, z - leafsHeight + j - 1, true, false, true, EDirection.Front);
							break;
						}
					}
					rowHalfWidth--;
				}
				y++;
			}
			// A single leaf block caps the top, above the last layer.
			world.CreateBlock(pLeafsType, x, y, z, true, false, true, EDirection.Front);

			int worldHalfSize = world.worldHalfSize;
			// Marks the trunk column. x and z must lie inside the world, or the array index is out
			// of range.
			treesMap[x + worldHalfSize, z + worldHalfSize] = true;
		}
	}
}
