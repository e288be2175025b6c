/*
 * Deactivates its own game object on Awake, so it starts hidden.
 */
using UnityEngine;

namespace CraftingDead
{
	public class CCrossHairController : CMonoBehaviour
	{
		void Awake()
		{
			this.gameObject.SetActive(false);
		}
	}
}
