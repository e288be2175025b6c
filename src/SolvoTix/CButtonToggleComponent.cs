/*
 * Makes one button of a serialized group non-interactable and all others interactable, looking up
 * the Button components on the first ToggleButton call.
 */
using UnityEngine;

using UnityEngine.UI;

namespace SolvoTix {
	public class CButtonToggleComponent : MonoBehaviour {
		[SerializeField]
		protected GameObject[] gameObjects;
		protected Button[] buttonComponents;
		protected bool isInit;

		protected void Init(){
			if (isInit) return;
			
			buttonComponents = new Button[gameObjects.Length];
			for (var i = 0; i < buttonComponents.Length; ++i) {
				buttonComponents[i] = gameObjects[i].GetComponent<Button>();
			}

			isInit = true;
		}

		public void ToggleButton(int pIndex) {
			Init();

			for (var i = 0; i < buttonComponents.Length; ++i) {
				// An index outside the array leaves every button interactable.
				buttonComponents[i].interactable = pIndex != i;
			}
		}
	}
}
