using UnityEngine;

namespace SolvoTix {
	public static class Prefabs {
		/// <summary>
		/// Instantiates the prefab at the Resources path; null when there is none.
		/// </summary>
		public static GameObject LoadInternal(string pPath) {
			GameObject lPrefab = CResources.Load(pPath, typeof(GameObject)) as GameObject;
			if (lPrefab == null) {
				return null;
			}
			return Object.Instantiate(lPrefab);
		}
	}
}
