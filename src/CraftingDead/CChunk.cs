namespace CraftingDead
{
	using System.Collections.Generic;

	using SolvoTix;

	using UnityEngine;

	/// <summary>
	/// A 12 x 12 x 12 cube of blocks with one mesh and one collider mesh. Changes rebuild the mesh
	/// in the next Update and write the chunk's file there, so many changes in a frame cost one
	/// rebuild and one write.
	/// </summary>
	public class CChunk : CMonoBehaviour
	{
		#region Constants
		/// <summary>
		/// Blocks along each edge.
		/// </summary>
		private const int C_SIZE = 12;
		#endregion

		#region Protected fields
		/// <summary>
		/// The mesh is rebuilt in the next Update.
		/// </summary>
		protected bool update;

		/// <summary>
		/// Facing of the block shown in the hand.
		/// </summary>
		protected EDirection frontSide;
		#endregion

		#region Private fields
		private readonly CBlock[,,] blocks = new CBlock[C_SIZE, C_SIZE, C_SIZE];

		/// <summary>
		/// The chunk's file is written in the next Update.
		/// </summary>
		private bool saveToDisk;
		#endregion

		#region Properties
		/// <summary>
		/// World position of the chunk's origin block, a multiple of 12 on every axis.
		/// </summary>
		public CPosition3 position { get; set; }
		#endregion

		#region Public methods
		/// <summary>
		/// Chunk-local position of a world position.
		/// </summary>
		public CPosition3 GetLocalBlockPosition(int x, int y, int z)
		{
			return new CPosition3(x - this.position.x, y - this.position.y, z - this.position.z);
		}

		/// <summary>
		/// Null when the cell is empty or outside the chunk.
		/// </summary>
		public CBlock GetBlock(int x, int y, int z)
		{
			if (x < 0 || y < 0 || z < 0 || x >= C_SIZE || y >= C_SIZE || z >= C_SIZE)
			{
				return null;
			}

			return this.blocks[x, y, z];
		}

		public CBlock GetBlock(CPosition3 pLocalPosition)
		{
			return this.GetBlock(pLocalPosition.x, pLocalPosition.y, pLocalPosition.z);
		}

		public void AddBlock(EBlockType pBlockType, CPosition3 pLocalPosition, EDirection pDirection)
		{
			this.blocks[pLocalPosition.x, pLocalPosition.y, pLocalPosition.z] = new CBlock(this, pBlockType, pLocalPosition, pDirection);
			this.update = true;
			this.saveToDisk = true;
		}

		/// <summary>
		/// Destroys the block's collider or prefab copy and frees the cell.
		/// </summary>
		public void RemoveBlock(int x, int y, int z)
		{
			CBlock block = this.GetBlock(x, y, z);
			if (block == null)
			{
				return;
			}

			block.Destroy();
			this.blocks[x, y, z] = null;
			this.update = true;
			this.saveToDisk = true;
		}

		/// <summary>
		/// Rebuilds the mesh in the next Update with the given facing; with pSave the chunk's file
		/// is written too.
		/// </summary>
		public void UpdateNext(bool pSave, EDirection pDirection)
		{
			this.update = true;
			this.frontSide = pDirection;
			this.saveToDisk |= pSave;
		}

		/// <summary>
		/// The chunk was just read from its file, so it need not be written.
		/// </summary>
		public void CancelSaveToDisk()
		{
			this.saveToDisk = false;
		}

		/// <summary>
		/// Kind and facing of every block, keyed by world position.
		/// </summary>
		public Dictionary<CPosition3, SBlockInfo> GetBlocksType()
		{
			var result = new Dictionary<CPosition3, SBlockInfo>();
			foreach (CBlock block in this.blocks)
			{
				if (block != null)
				{
					result.Add(this.position + new CPosition3(block.x, block.y, block.z), new SBlockInfo { t = block.type, f = block.frontSide });
				}
			}

			return result;
		}

		/// <summary>
		/// Puts the render mesh into the MeshFilter and the collider mesh into the MeshCollider;
		/// null clears both.
		/// </summary>
		public void SetMesh(MeshData pMeshData)
		{
			Mesh mesh = null;
			Mesh colliderMesh = null;
			if (pMeshData != null)
			{
				mesh = new Mesh();
				mesh.vertices = pMeshData.vertices.ToArray();
				mesh.triangles = pMeshData.triangles.ToArray();
				mesh.uv = pMeshData.uv.ToArray();
				mesh.RecalculateNormals();

				colliderMesh = new Mesh();
				colliderMesh.vertices = pMeshData.colVertices.ToArray();
				colliderMesh.triangles = pMeshData.colTriangles.ToArray();
			}

			this.GetComponent<MeshFilter>().mesh = mesh;
			MeshCollider meshCollider = this.GetComponent<MeshCollider>();
			if (meshCollider != null)
			{
				meshCollider.sharedMesh = colliderMesh;
			}
		}
		#endregion

		#region Private methods
		private void Update()
		{
			if (this.update)
			{
				this.update = false;
				MeshData meshData = new MeshData();
				foreach (CBlock block in this.blocks)
				{
					if (block != null)
					{
						block.SetBlockData(meshData);
					}
				}

				this.SetMesh(meshData);
			}

			if (this.saveToDisk)
			{
				this.saveToDisk = false;
				this.SaveToDisk();
			}
		}

		/// <summary>
		/// Writes the blocks with chunk-local positions through the session's storage.
		/// </summary>
		private void SaveToDisk()
		{
			var positions = new List<CPosition3>();
			var infos = new List<SBlockInfo>();
			foreach (CBlock block in this.blocks)
			{
				if (block != null)
				{
					positions.Add(new CPosition3(block.x, block.y, block.z));
					infos.Add(new SBlockInfo { t = block.type, f = block.frontSide });
				}
			}

			CSerializedChunk data = new CSerializedChunk { k = positions.ToArray(), v = infos.ToArray() };
			MonoSingletonPersistent<CCraftingDead>.Instance.storage.SaveChunk(this.position, data, MonoSingleton<CInGameController>.Instance.world.worldName);
		}
		#endregion
	}
}
