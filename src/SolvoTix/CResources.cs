/*
 * Loads an asset from Resources, filtered by type when a type is given, and returns null when
 * nothing is found at the path.
 */
using UnityEngine;
using System;

namespace SolvoTix {
	public static class CResources {
		public static UnityEngine.Object Load(string pPath, Type pSystemTypeInstance = null) {
			UnityEngine.Object lLoadedObject = null;
			if (pSystemTypeInstance != null) {
				lLoadedObject = Resources.Load(pPath, pSystemTypeInstance);
			}
			else {
				lLoadedObject = Resources.Load(pPath);
			}
			if (lLoadedObject == null) {
				return null;
			}
			return lLoadedObject;
		}
	}
}
