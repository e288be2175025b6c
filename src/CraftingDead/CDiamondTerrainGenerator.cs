/*
 * Builds a random square height grid with the diamond-square method. The result is a jagged array
 * indexed [x][y] with gridSize+1 points per side. The four corners are seeded in the pMin..pMax
 * range. Each pass halves chunkSize: it first sets every square's centre, then every edge midpoint
 * from those centres. Each new point gets noise that shrinks with the chunk size, and heights are
 * not clamped to the seed range.
 */
namespace CraftingDead
{
	using UnityEngine;

	public class CDiamondTerrainGenerator
	{
		public static float[][] DiamondSquareGrid(int pWorldSize)
		{
			var noise = 6f;
			// Example: world size 100 gives max(10, 8)+1 = 11, and world size 50 gives max(5, 8)+1
			// = 9; with the fixed minimum of 8, the range is always at least 1.
			var maxHeight = Mathf.Max(pWorldSize / 10, 8) + 1;
			return DiamondSquareGrid(pWorldSize, 8f, maxHeight, noise);
		}

		public static float[][] DiamondSquareGrid(int pWorldSize, float pMin, float pMax, float pNoise)
		{
			// The grid has at least pWorldSize points per side; halving works cleanly only when
			// gridSize is a power of two, so it is rounded up to one, e.g. pWorldSize 65 (or 50)
			// gives steps 64, 32, ..., 2.
			int gridSize = Mathf.NextPowerOfTwo(pWorldSize - 1);

			// An empty or inverted range returns null before any allocation, so callers must
			// handle null.
			if (pMin >= pMax)
			{
				return null;
			}

			float[][] grid = new float[gridSize + 1][];
			for (int i = 0; i <= gridSize; i++)
			{
				grid[i] = new float[gridSize + 1];
			}
			grid[0][0] = UnityEngine.Random.Range(pMin, pMax);
			grid[gridSize][0] = UnityEngine.Random.Range(pMin, pMax);
			grid[0][gridSize] = UnityEngine.Random.Range(pMin, pMax);
			grid[gridSize][gridSize] = UnityEngine.Random.Range(pMin, pMax);

			for (int chunkSize = gridSize; chunkSize > 1; chunkSize /= 2)
			{
				// Noise amplitude scales with chunk size: range 3, noise 6 and gridSize 64 give 18
				// on the first pass and 18*2/64 = 0.5625 when chunkSize is 2.
				float noiseHeight = (pMax - pMin) * pNoise * ((float)chunkSize / gridSize);

				for (int y = 0; y < gridSize; y += chunkSize)
				{
					for (int x = 0; x < gridSize; x += chunkSize)
					{
						float topLeft = grid[x][y];
						float topRight = grid[x + chunkSize][y];
						float bottomLeft = grid[x][y + chunkSize];
						float bottomRight = grid[x + chunkSize][y + chunkSize];
						// Diamond step: the centre is the average of the four corners plus noise.
						grid[x + chunkSize / 2][y + chunkSize / 2] = (topLeft + topRight + bottomLeft + bottomRight) / 4f + UnityEngine.Random.Range(-noiseHeight, noiseHeight);
					}
				}

				// This square step must run after the whole diamond loop, because it reads centres
				// of neighbouring cells as well as its own.
				for (int y = 0; y < gridSize; y += chunkSize)
				{
					for (int x = 0; x < gridSize; x += chunkSize)
					{
						float topLeft = grid[x][y];
						float topRight = grid[x + chunkSize][y];
						float bottomLeft = grid[x][y + chunkSize];
						float bottomRight = grid[x + chunkSize][y + chunkSize];
						float middle = grid[x + chunkSize / 2][y + chunkSize / 2];

						// On the grid border an edge point has only three neighbours, so it
						// averages three; inside, it also uses the centre of the adjacent cell
						// across that edge.
						float top = (y <= 0) ? ((topLeft + topRight + middle) / 3f) : ((topLeft + topRight + middle + grid[x + (chunkSize / 2)][y - (chunkSize / 2)]) / 4f);
						float left = (x <= 0) ? ((topLeft + middle + bottomLeft) / 3f) : ((topLeft + middle + bottomLeft + grid[x - (chunkSize / 2)][y + (chunkSize / 2)]) / 4f);
						float right = (x >= gridSize - chunkSize) ? ((topRight + middle + bottomRight) / 3f) : ((topRight + middle + bottomRight + grid[x + chunkSize + (chunkSize / 2)][y + (chunkSize / 2)]) / 4f);
						float bottom = (y >= gridSize - chunkSize) ? ((middle + bottomLeft + bottomRight) / 3f) : ((middle + bottomLeft + bottomRight + grid[x + (chunkSize / 2)][y + chunkSize + (chunkSize / 2)]) / 4f);

						grid[x + chunkSize / 2][y] = top + UnityEngine.Random.Range(-noiseHeight, noiseHeight);
						grid[x][y + chunkSize / 2] = left + UnityEngine.Random.Range(-noiseHeight, noiseHeight);
						// Shared edges are written twice: this right edge is the next cell's left
						// edge, and the later write keeps its own noise.
						grid[x + chunkSize][y + chunkSize / 2] = right + UnityEngine.Random.Range(-noiseHeight, noiseHeight);
						grid[x + chunkSize / 2][y + chunkSize] = bottom + UnityEngine.Random.Range(-noiseHeight, noiseHeight);
					}
				}
			}
			return grid;
		}
	}
}
