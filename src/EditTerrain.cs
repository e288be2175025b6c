/*
 * Converts raycast hits on chunk colliders into block coordinates, then reads or writes the block
 * there through the chunk's world. A hit lying exactly on a block face is moved half a unit along
 * the normal before rounding. It moves into the hit block, or, when adjacent is set, into the
 * neighbouring block.
 */
using UnityEngine;

public static class EditTerrain
{	
	public static WorldPos GetBlockPos(Vector3 pos)
	{			
		// Block boundaries lie at .5, so rounding each axis picks the block containing the point.
		return new WorldPos(
			                Mathf.RoundToInt(pos.x),
			                Mathf.RoundToInt(pos.y),
			                Mathf.RoundToInt(pos.z));
	}

	public static WorldPos GetBlockPos(RaycastHit hit, bool adjacent = false)
	{
		Vector3 pos = new Vector3(
			              MoveWithinBlock(hit.point.x, hit.normal.x, adjacent),
			              MoveWithinBlock(hit.point.y, hit.normal.y, adjacent),
			              MoveWithinBlock(hit.point.z, hit.normal.z, adjacent));
		return GetBlockPos(pos);
	}

	private static float MoveWithinBlock (float pos, float norm, bool adjacent = false)
	{
		// Only coordinates at .5 from their integer part are moved. For example, x=2.5 with normal
		// 1 gives 2.0, or 3.0 when adjacent; -2.5 is caught by the -0.5 case.
		if (pos - (int)pos == 0.5f || pos - (int)pos == -0.5f) {
			if (adjacent) {
				pos += (norm / 2);
			} else {
				pos -= (norm / 2);
			}
		}
		return pos;
	}

	public static bool SetBlock(RaycastHit hit, Block block, bool adjacent = false)
	{
		Chunk chunk = hit.collider.GetComponent<Chunk> ();
		// Hits on anything without a Chunk component are ignored, and false is returned.
		if (chunk == null)
			return false;
		
		WorldPos voxel = GetBlockPos (hit, adjacent);
		
		chunk.world.SetBlock (voxel.x, voxel.y, voxel.z, block);
		
		return true;
	}
	
	public static Block GetBlock(RaycastHit hit, bool adjacent = false)
	{
				
		Chunk chunk = hit.collider.GetComponent<Chunk> ();
		if (chunk == null)
			return null;
		
		WorldPos voxel = GetBlockPos (hit, adjacent);
		
		return chunk.world.GetBlock (voxel.x, voxel.y, voxel.z);
	}	
}
