/*
 * On start, fills the object's Text with the string stored under key through PlayerPrefsX and
 * leaves the existing text when the key is absent.
 */
using UnityEngine;

using UnityEngine.UI;

namespace SolvoTix {
	public class CTextPlayerPrefs : MonoBehaviour {
		[SerializeField]
		private string key;		
		private Text _textComponent;

		private Text textComponent {
			get {
				if (this._textComponent == null) {
					this._textComponent = gameObject.GetComponent<Text>();
				}

				return this._textComponent;
			}
		}

		void Start () {
			if (!PlayerPrefsX.HasKey(key)){
				return;
			}

			textComponent.text = PlayerPrefsX.GetString(key, string.Empty);
		}
	}
}
