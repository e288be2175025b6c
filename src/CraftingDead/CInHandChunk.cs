/*
 * Shows the single block held in hand as a small chunk. SetBlock swaps the displayed block.
 * Game-object blocks get an instantiated copy parented at local (0,1,0) on this chunk's layer.
 * Other blocks are drawn as a mesh, which Update builds from six face calls when the update flag
 * is set, then clears the flag. Both SetBlock and RemoveBlock call UpdateNext so the mesh is
 * refreshed.
 */
namespace CraftingDead
{
	using UnityEngine;

	public class CInHandChunk : CChunk
	{
		private CBlockDataBase blockData;

		private GameObject blockGameObject;

		public void AnimateUsingObject()
		{
			if (this.blockData != null)
			{
				this.blockData.AnimateUsingObject(this.gameObject, 0.1f);
			}
		}

		public void AnimateMovingObject(Vector3 pVec)
		{
			if (this.blockData != null)
			{
				this.blockData.AnimateMovingObject(this.gameObject, pVec, 0.05f);
			}
		}


		public void SetBlock(CBlockDataBase pData)
		{
			if (this.blockGameObject)
			{
				Object.Destroy(this.blockGameObject);
			}

			var data = pData as CGameObjectBlockData;
			if (data != null)
			{
				this.blockData = data;
				this.blockGameObject = Object.Instantiate(data.gameObject);
				this.blockGameObject.layer = this.gameObject.layer;
				this.blockGameObject.transform.SetParent(this.transform, false);
				this.blockGameObject.transform.localPosition = new Vector3(0, 1, 0);
			}
			else
			{
				this.blockData = pData;
				this.blockGameObject = null;
			}

			this.UpdateNext(false, EDirection.Front);
		}

		/// <summary>
		/// When an instance exists it is destroyed but blockData is kept, so the animate methods
		/// still act on it; Update builds no mesh for it because it is a CGameObjectBlockData.
		/// </summary>
		public void RemoveBlock()
		{
			if (this.blockGameObject)
			{
				Object.Destroy(this.blockGameObject);
			}
			else
			{
				this.blockData = null;
			}

			this.UpdateNext(false, EDirection.Front);
		}

		private void Update()
		{
			if (this.update)
			{
				MeshData data = null;
				// Game-object blocks and empty hands both pass null to SetMesh.
				if (this.blockData != null && !(this.blockData is CGameObjectBlockData))
				{
					data = new MeshData(16);
					// All six faces use local (0,1,0), the same offset given to instantiated
					// blocks in SetBlock.
					this.blockData.FaceDataUp(0, 1, 0, data, false, this.frontSide, EDirection.Up);
					this.blockData.FaceDataDown(0, 1, 0, data, false, this.frontSide, EDirection.Down);
					this.blockData.FaceDataNorth(0, 1, 0, data, false, this.frontSide, EDirection.Front);
					this.blockData.FaceDataSouth(0, 1, 0, data, false, this.frontSide, EDirection.Back);
					this.blockData.FaceDataEast(0, 1, 0, data, false, this.frontSide, EDirection.Left);
					this.blockData.FaceDataWest(0, 1, 0, data, false, this.frontSide, EDirection.Right);
				}

				this.SetMesh(data);

				this.update = false;
			}
		}
	}
}
