using UnityEngine;

/// <summary>
/// A piece of a World's terrain; rays that hit it edit that world.
/// </summary>
public class Chunk : MonoBehaviour
{
	public World world;
}
