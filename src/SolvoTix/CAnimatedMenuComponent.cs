using UnityEngine;

namespace SolvoTix {
	/// <summary>
	/// A menu with the animations it plays when the user returns to it.
	/// </summary>
	public class CAnimatedMenuComponent : CAddMenuComponent {
		protected EAnimationType returnBaseShowAnimation;
		protected EAnimationType returnBaseHideAnimation;
		/// <summary>
		/// The state the animations return to.
		/// </summary>
		protected Vector3 defaultPosition;
		protected Vector3 defaultScale;

		/// <summary>
		/// Records the menu's present position and scale as the state its animations return to.
		/// </summary>
		protected void InitDefaultVariables() {
			this.defaultPosition = this.transform.localPosition;
			this.defaultScale = this.transform.localScale;
		}
	}
}
