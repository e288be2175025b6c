/*
 * Plays a click sound through the shared CSoundController when the Button on the same GameObject
 * is clicked, and a separate hover sound when the pointer enters it. The click listener is added
 * in OnEnable and removed in OnDisable, so a disabled object plays no click and re-enabling does
 * not stack a second listener.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace SolvoTix
{
		public class CButtonSound : MonoBehaviour, IPointerEnterHandler
		{
				private const string C_DEFAULT_AUDIO_FILE = "Menu.ButtonClick";
				#region Unity
				[SerializeField]
				private string soundName;
				[SerializeField]
				private string mouseOverSound = "Menu.ButtonOver";

				private Button _button;

				private Button button
				{
						get {
								if (_button == null) {
										_button = gameObject.GetComponent<Button>();
								}

								return _button;
						}
				}

				private void Awake()
				{
						// An empty Inspector value falls back to the default click sound; Awake
						// runs before OnEnable, so the name is set before any click can play.
						soundName = string.IsNullOrEmpty(soundName) ? C_DEFAULT_AUDIO_FILE : soundName;
				}

				private void OnEnable()
				{
						button.onClick.AddListener(PlayBtnSound);
				}


				private void OnDisable()
				{
						button.onClick.RemoveListener(PlayBtnSound);
				}
				#endregion

				private void PlayBtnSound()
				{
						MonoSingletonPersistent<CSoundController>.GetInstance().PlaySound2D(soundName);
				}
				private void PlayMouseOverSound()
				{
						// An empty hover name turns the hover sound off.
						if (!string.IsNullOrEmpty(mouseOverSound))
								MonoSingletonPersistent<CSoundController>.GetInstance().PlaySound2D(mouseOverSound);
				}



				public void OnPointerEnter(PointerEventData pEventData)
				{
						PlayMouseOverSound();
				}
		}

}
