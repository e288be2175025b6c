/*
 * Holds the block world as chunks of 12 blocks per side, keyed by each chunk's origin. A height
 * map stores one above the highest block in each x,z column. Awake reads the name and size from
 * the persistent game singleton and creates empty collections. CreateBlock creates chunks on
 * demand and raises the height map. RemoveBlock lowers a column's height by rescanning it when its
 * top block goes. Reset destroys the chunk objects and starts over with empty collections.
 */
namespace CraftingDead
{
	using System.Collections.Generic;

	using SolvoTix;

	using UnityEngine;

	public class CWorld : CMonoBehaviour
	{
		#region Private fields

		[SerializeField]
		private GameObject chunkPrefab;

		[SerializeField]
		private Transform chunksParent;

		[SerializeField]
		private Transform ground;

		/// <summary>
		/// Per column, y+1 of the highest placed block; columns that never held a block have no
		/// entry, and GetHeight reports them as 0.
		/// </summary>
		private Dictionary<CPosition2, int> heightMap;

		#endregion

		#region Properties

		public string worldName
		{
			get;
			set;
		}

		public int worldSize
		{
			get;
			set;
		}

		public int worldHalfSize
		{
			get
			{
				return this.worldSize / 2;
			}
		}

		public int totalBlocks
		{
			get
			{
				return this.worldSize * this.worldSize;
			}
		}

		public Dictionary<CPosition3, CChunk> chunks
		{
			get;
			private set;
		}

		public List<CPosition3> chunksList
		{
			get;
			private set;
		}

		public CPosition2 randomExistingPosition
		{
			get
			{
				var halfWorldSize = this.worldHalfSize;
				// Integer Random.Range excludes its max, so the +1 makes both ends reachable: size
				// 100 gives -50..50, including 50, which IsPositionInWorld excludes.
				return new CPosition2(
					Random.Range(-halfWorldSize, halfWorldSize + 1),
					Random.Range(-halfWorldSize, halfWorldSize + 1));
			}
		}
		#endregion

		#region Methods
		private void Awake()
		{
			var game = SolvoTix.MonoSingletonPersistent<CCraftingDead>.Instance;
			this.chunks = new Dictionary<CPosition3, CChunk>();
			this.chunksList = new List<CPosition3>();
			this.heightMap = new Dictionary<CPosition2, int>();
			this.worldName = game.worldName;
			this.worldSize = game.worldSize;
		}

		public bool IsPositionInWorld(CPosition3 pPosition)
		{
			var halfWorldSize = this.worldHalfSize;
			// Half-open bounds: for size 100, x and z run -50..49 and y runs 0..99.
			return pPosition.x >= -halfWorldSize && pPosition.x < halfWorldSize
																				   && pPosition.z >= -halfWorldSize && pPosition.z < halfWorldSize
																				   && pPosition.y >= 0 && pPosition.y < this.worldSize;
		}


		public void OnWorldGenerated()
		{
			// Example: worldSize 100 scales the ground by 10 in x and z.
			this.ground.localScale = new Vector3(this.worldSize / 10f, 1f, this.worldSize / 10f);
		}

		#region Create / Remove

		public bool CreateBlock(EBlockType pBlockType, CPosition3 pPos, bool pCheckActualBlock, bool pRemoveActualBlock = false, bool pCheckWorldBorder = true, EDirection pDirection = EDirection.Front)
		{
			return this.CreateBlock(pBlockType, pPos.x, pPos.y, pPos.z, pCheckActualBlock, pRemoveActualBlock, pCheckWorldBorder, pDirection);
		}

		public bool CreateBlock(EBlockType pBlockType, int x, int y, int z, bool pCheckActualBlock, bool pRemoveActualBlock = false, bool pCheckWorldBorder = true, EDirection pDirection = EDirection.Front)
		{
			if (pCheckWorldBorder)
			{
				var halfWorldSize = this.worldHalfSize;
				// This border check is inclusive, so for size 100 it accepts x and z from -50 to
				// 50 and y from 0 to 100, wider than IsPositionInWorld.
				if (x > halfWorldSize || x < -halfWorldSize
									  || z > halfWorldSize || z < -halfWorldSize
									  || y < 0 || y > this.worldSize)
				{
					return false;
				}
			}

			var chunkPosition = this.GetChunkPosition(x, y, z);
			var chunk = this.GetChunk(chunkPosition);
			if (chunk == null)
			{
				chunk = this.CreateChunk(chunkPosition);
				// A freshly created chunk holds nothing, so checking for an existing block is
				// skipped.
				pCheckActualBlock = false;
			}

			var localPosition = chunk.GetLocalBlockPosition(x, y, z);
			if (pCheckActualBlock)
			{
				var block = chunk.GetBlock(localPosition);
				if (block != null)
				{
					if (pRemoveActualBlock)
					{
						// Removal can lower the height map entry; the update below raises it again
						// for the new block.
						this.RemoveBlock(x, y, z);
					}
					else
					{
						return false;
					}
				}
			}

			chunk.AddBlock(pBlockType, localPosition, pDirection);
			var heightPosition = new CPosition2(x, z);
			var currentHeight = 0;
			// Only raises the column: placing at y 5 stores 6 unless the column already reports
			// higher.
			if (!this.heightMap.TryGetValue(heightPosition, out currentHeight) || currentHeight < (y + 1))
			{
				this.heightMap[heightPosition] = y + 1;
			}

			return true;
		}

		public CChunk CreateChunk(CPosition3 pPosition)
		{
			var chunkGameObject = Object.Instantiate(this.chunkPrefab, pPosition.ToVector3(), Quaternion.Euler(Vector3.zero)) as GameObject;
			chunkGameObject.name = "Chunk";
			chunkGameObject.transform.SetParent(this.chunksParent, false);
			var chunk = chunkGameObject.GetComponent<CChunk>();
			chunk.position = pPosition;
			// Dictionary.Add throws on a duplicate key, so callers must first confirm that no
			// chunk exists at this origin, as CreateBlock does.
			this.chunks.Add(pPosition, chunk);
			this.chunksList.Add(pPosition);
			return chunk;
		}

		public void RemoveBlock(Vector3 pPosition)
		{
			this.RemoveBlock((int) pPosition.x, (int) pPosition.y, (int) pPosition.z);
		}

		public void RemoveBlock(int x, int y, int z)
		{
			var chunk = this.GetChunk(x, y, z);
			if (chunk != null)
			{
				chunk.RemoveBlock(x - chunk.position.x, y - chunk.position.y, z - chunk.position.z);
			}

			var heightPosition = new CPosition2(x, z);
			// The indexer throws if the column has no entry, so this needs a column that has held
			// a block; only removing the top block triggers a rescan.
			if (this.heightMap[heightPosition] == (y + 1))
			{
				// Scans only below the removed block: with blocks at y 2 and 5, removing 5 scans
				// 0..4 and stores 3.
				this.heightMap[heightPosition] = this.ComputeHeight(x, z, y);
			}
		}
		#endregion

		#region Get
		public CPosition3 GetChunkPosition(int x, int y, int z)
		{
			var chunkSize = 12f;
			return new CPosition3
			       {
				       x = Mathf.FloorToInt(x / chunkSize) * 12,
				       y = Mathf.FloorToInt(y / chunkSize) * 12,
				       z = Mathf.FloorToInt(z / chunkSize) * 12
			       };
		}

		public CChunk GetChunk(Vector3 pPos)
		{
			return this.GetChunk(new CPosition3(pPos));
		}

		public CChunk GetChunk(int x, int y, int z)
		{
			return this.GetChunk(new CPosition3(x, y, z));
		}

		public CChunk GetChunk(CPosition3 pPos)
		{
			// Any block coordinate is reduced to its chunk origin, so it finds the chunk that
			// contains it.
			pPos = this.GetChunkPosition(pPos.x, pPos.y, pPos.z);

			CChunk chunk;
			this.chunks.TryGetValue(pPos, out chunk);

			return chunk;
		}

		public int GetHeight(int x, int z)
		{
			return this.GetHeight(new CPosition2(x, z));
		}

		public int GetHeight(CPosition2 pPosition)
		{
			int height = 0;
			this.heightMap.TryGetValue(pPosition, out height);
			return height;
		}

		public int ComputeHeight(int x, int z, int yMax = int.MaxValue)
		{
			// Starting at -1 makes an empty column return 0; the loop keeps the highest occupied y
			// below yMax and worldSize.
			var height = -1;
			yMax = Mathf.Min(this.worldSize, yMax);
			for (var y = 0; y < yMax; y++)
			{
				var block = this.GetBlock(x, y, z);
				if (block != null)
				{
					height = y;
				}
			}

			return height + 1;
		}

		public CBlock GetBlock(Vector3 pPos)
		{
			// The int cast truncates toward zero, so -0.5 becomes 0, unlike the floor used for
			// chunk origins.
			return this.GetBlock((int) pPos.x, (int) pPos.y, (int) pPos.z);
		}

		public CBlock GetBlock(int x, int y, int z)
		{
			var chunk = this.GetChunk(x, y, z);
			if (chunk != null)
			{
				var pos = chunk.GetLocalBlockPosition(x, y, z);
				return chunk.GetBlock(pos);
			}

			return null;
		}
		#endregion

		public void Reset()
		{
			foreach (var chunk in this.chunks)
			{
				// Entries whose chunk has already been destroyed compare equal to null in Unity
				// and are skipped.
				if (chunk.Value != null)
				{
					Object.Destroy(chunk.Value.gameObject);
				}
			}

			this.chunks = new Dictionary<CPosition3, CChunk>();
			this.chunksList = new List<CPosition3>();
			this.heightMap = new Dictionary<CPosition2, int>();
		}
		#endregion
	}
}
