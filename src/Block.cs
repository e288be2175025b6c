/// <summary>
/// A solid block whose every face uses tile (0,0); subclasses override per kind.
/// </summary>
[System.Serializable]
public class Block
{
	public virtual Tile TexturePosition(Direction direction)
	{
		return new Tile();
	}

	public virtual bool IsSolid(Direction direction)
	{
		return true;
	}
}
