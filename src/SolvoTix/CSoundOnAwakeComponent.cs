/*
 * Keeps a sound name, set in the Inspector, on a GameObject.
 */
using UnityEngine;

namespace SolvoTix
{
		public class CSoundOnAwakeComponent : MonoBehaviour
		{
				#region Unity
				[SerializeField]
				private string soundName;

				private void Awake()
				{
				}
				#endregion
		}
}
