/*
 * Grass block whose texture tile depends on the face: top faces use (2,0), bottom faces (1,0), and
 * every side face (3,0).
 */
using UnityEngine;

[System.Serializable]
public class BlockGrass : Block
	{	
		
		public BlockGrass() {
		}

		public override Tile TexturePosition(Direction direction)
		{
			Tile tile = new Tile();
			switch(direction)
			{
				case Direction.up:
					tile.x = 2;
					tile.y = 0;					
					break;
				case Direction.down:
					tile.x = 1;
					tile.y = 0;					
					break;
				default:
					tile.x = 3;
					tile.y = 0;					
					break;
			}
			return tile;
		}
	}
