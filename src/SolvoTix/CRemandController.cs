/*
 * Name-to-object registry that CRemandComponent instances fill in their Awake. A lookup for an
 * unknown name, which defaults to "Others", returns the controller's own GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SolvoTix
{
		public class CRemandController : MonoBehaviour
		{
				private Dictionary<string, CRemandComponent> remandsObjects = new Dictionary<string, CRemandComponent>();

				public GameObject GetRemandObject(string pName = "Others")
				{
						CRemandComponent remandObject;

						if (remandsObjects.TryGetValue(pName, out remandObject))
								return remandObject.gameObject;
				
						return gameObject;
				}

				public void AddRemandObject(string pName, CRemandComponent pRemandObject)
				{
						// A repeated name throws from Dictionary.Add.
						remandsObjects.Add(pName, pRemandObject);
				}
		}
}
