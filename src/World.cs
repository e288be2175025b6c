using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the world's blocks by position.
/// </summary>
public class World : MonoBehaviour
{
	private Dictionary<WorldPos, Block> blocks = new Dictionary<WorldPos, Block>();

	/// <summary>
	/// A null block clears the position.
	/// </summary>
	public void SetBlock(int x, int y, int z, Block block)
	{
		blocks[new WorldPos(x, y, z)] = block;
	}

	/// <summary>
	/// Null where no block was set.
	/// </summary>
	public Block GetBlock(int x, int y, int z)
	{
		Block block;
		blocks.TryGetValue(new WorldPos(x, y, z), out block);
		return block;
	}
}
