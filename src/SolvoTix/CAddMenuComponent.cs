using UnityEngine;

namespace SolvoTix {
	/// <summary>
	/// Names the menu on this GameObject for CMenuManager.AddMenu.
	/// </summary>
	public class CAddMenuComponent : MonoBehaviour {
		/// <summary>
		/// The name ShowMenu knows the menu by.
		/// </summary>
		public string menuName;
	}
}
