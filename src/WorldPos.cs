/// <summary>
/// A block position in the world.
/// </summary>
public struct WorldPos
{
	public int x, y, z;

	public WorldPos(int x, int y, int z)
	{
		this.x = x;
		this.y = y;
		this.z = z;
	}
}
