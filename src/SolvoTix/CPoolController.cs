using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolvoTix {
	/// <summary>
	/// Pools of reusable objects, by pool id. An inactive pooled object is free.
	/// </summary>
	public class CPoolController : MonoSingletonPersistent<CPoolController> {
		/// <summary>
		/// The component each pool's objects carry.
		/// </summary>
		private static readonly Dictionary<string, Type> poolTypes = new Dictionary<string, Type> {
			{ "timer.timer", typeof(CPoolTimer) },
		};

		private Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>>();

		/// <summary>
		/// A free object of the pool, made when every one is in use. It is kept under this
		/// persistent object, so it lives across scenes.
		/// </summary>
		public GameObject GetObjectByPoolId(string pPoolId) {
			List<GameObject> lPool;
			if (!this.pools.TryGetValue(pPoolId, out lPool)) {
				lPool = new List<GameObject>();
				this.pools.Add(pPoolId, lPool);
			}
			foreach (GameObject lObject in lPool) {
				if (!lObject.activeSelf) {
					return lObject;
				}
			}
			GameObject lNew = new GameObject(pPoolId, poolTypes[pPoolId]);
			lNew.transform.SetParent(this.transform, false);
			lPool.Add(lNew);
			return lNew;
		}

		/// <summary>
		/// Puts the object back into its pool.
		/// </summary>
		public void DestroyX(GameObject pObject) {
			pObject.SetActive(false);
		}
	}
}
