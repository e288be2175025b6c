/*
 * In Awake, registers this component under its Inspector-set name with the CRemandController on
 * remandController.
 */
using UnityEngine;

namespace SolvoTix
{
		public class CRemandComponent : MonoBehaviour
		{
				public GameObject remandController;
				#region Unity
				[SerializeField]
				private string nameRemand;


				private void Awake()
				{
						if (remandController) {
								remandController.GetComponent<CRemandController>().AddRemandObject(nameRemand, GetComponent<CRemandComponent>());
						}
				}
				#endregion
		}

}
