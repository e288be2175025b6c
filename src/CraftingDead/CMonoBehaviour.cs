namespace CraftingDead
{
	using UnityEngine;

	/// <summary>
	/// Base of the game's components.
	/// </summary>
	public class CMonoBehaviour : MonoBehaviour
	{
	}
}
