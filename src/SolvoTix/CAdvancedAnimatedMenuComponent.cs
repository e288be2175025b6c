/*
 * Lets the inspector choose the return show and hide animations, copying them into the base class
 * fields on Awake before InitDefaultVariables is called.
 */
using UnityEngine;

using UnityEngine.UI;

namespace SolvoTix {
	public class CAdvancedAnimatedMenuComponent : CAnimatedMenuComponent {

		public EAnimationType returnShowAnimation;
		public EAnimationType returnHideAnimation;

		
		void Awake(){
			returnBaseShowAnimation = returnShowAnimation;
			returnBaseHideAnimation = returnHideAnimation;
			InitDefaultVariables();
		}
	}
}
