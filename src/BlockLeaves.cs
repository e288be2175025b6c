/*
 * Leaves block that uses tile (0,1) on every face and reports every face as not solid.
 */
using UnityEngine;

[System.Serializable]
public class BlockLeaves : Block
	{	
		
		public BlockLeaves () {
		}

		public override Tile TexturePosition(Direction direction)
		{
			Tile tile = new Tile();
			{
				tile.x = 0;
				tile.y = 1;
				
			}
			return tile;
		}

		public override bool IsSolid(Direction direction)
		{
			return false;
		}
	}
