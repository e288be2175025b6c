/*
 * Wood block that uses tile (2,1) on the top and bottom faces and (1,1) on every other face, so
 * both ends match.
 */
using UnityEngine;

[System.Serializable]
public class BlockWood : Block
	{	
		
		public BlockWood () {
		}

		public override Tile TexturePosition(Direction direction)
		{
			Tile tile = new Tile();
			switch(direction)
			{
				case Direction.up:
					tile.x = 2;
					tile.y = 1;					
					break;
				case Direction.down:
					tile.x = 2;
					tile.y = 1;					
					break;
				default:
					tile.x = 1;
					tile.y = 1;					
					break;
			}
			return tile;
		}
	}
