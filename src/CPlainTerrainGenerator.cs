/*
 * Builds a square height grid, pWorldSize rows by pWorldSize columns, with every cell set to 1 for
 * flat terrain.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
public class CPlainTerrainGenerator
{
	public CPlainTerrainGenerator()
	{
	}
	public static float[][] PlainSquareGrid(int pWorldSize)
	{
		float[][] square = new float[pWorldSize][];
		for (int x = 0; x < pWorldSize; x++)
		{
			square[x] = new float[pWorldSize];
			for (int z = 0; z < pWorldSize; z++)
			{
				square[x][z] = 1f;
			}
		}
		return square;
	}
}
