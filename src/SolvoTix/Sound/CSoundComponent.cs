/*
 * Plays a 2D sound through CSoundController whenever the first supported UI control on the same
 * GameObject is used: a Toggle or Slider value change, a Button click or a StyledComboBox
 * selection change. The control is searched in the order Toggle, Button, Slider, StyledComboBox,
 * so a GameObject holding both a Toggle and a Button reacts only to the Toggle. The found type
 * decides which event is subscribed in OnEnable and unsubscribed in OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace SolvoTix.Sound
{
		public class CSoundComponent : MonoBehaviour
		{
				private const string C_DEFAULT_AUDIO_FILE = "Menu.ButtonClick";
				#region Unity
				[SerializeField]
				private string soundName;
				private Type componentType;
				private UnityEngine.Object componentObject;

				private void Awake()
				{
						// An empty Inspector value falls back to the default click sound.
						soundName = string.IsNullOrEmpty(soundName) ? C_DEFAULT_AUDIO_FILE : soundName;
				}

				private bool GetInfoComponent<T>() where T : Component
				{
						T comp = gameObject.GetComponent<T>();
						if (comp != null) {
								componentObject = gameObject.GetComponent<T>();
								componentType = gameObject.GetComponent<T>().GetType();
								return true;
						}

						return false;
				}

				private void InitComponent()
				{
						// The search runs only while nothing has been found, so it normally
						// happens once. If none of the controls exist, it repeats on each enable
						// and disable and no event is wired.
						if (componentObject == null) {
								//Find components that might trigger sound events. Add more here if needed.
								if (GetInfoComponent<Toggle>())
										return;
								if (GetInfoComponent<Button>())
										return;
								if (GetInfoComponent<Slider>())
										return;
								if (GetInfoComponent<StyledComboBox>())
										return;
						}
				}
				private void OnEnable()
				{
						InitComponent();

						if (componentType == typeof(Button)) {
								((Button)componentObject).onClick.AddListener(PlayBtnSound);
						} else if (componentType == typeof(Toggle)) {
								((Toggle)componentObject).onValueChanged.AddListener(OnToggleValueChanged);
						} else if (componentType == typeof(Slider)) {
								((Slider)componentObject).onValueChanged.AddListener(OnSliderValueChanged);
						} else if (componentType == typeof(StyledComboBox)) {
								((StyledComboBox)componentObject).OnSelectionChange += PlayBtnSound;
						}
				}


				private void OnDisable()
				{
						InitComponent();

						if (componentType == typeof(Button)) {
								((Button)componentObject).onClick.RemoveListener(PlayBtnSound);
						} else if (componentType == typeof(Toggle)) {
								((Toggle)componentObject).onValueChanged.RemoveListener(OnToggleValueChanged);
						} else if (componentType == typeof(Slider)) {
								((Slider)componentObject).onValueChanged.RemoveListener(OnSliderValueChanged);
						} else if (componentType == typeof(StyledComboBox)) {
								((StyledComboBox)componentObject).OnSelectionChange -= PlayBtnSound;
						}
				}
				#endregion

				/// <summary>
				/// The new value is ignored; every change plays the same sound, so a slider plays
				/// it on each onValueChanged call while dragging.
				/// </summary>
				private void OnToggleValueChanged(bool pValue)
				{
						PlayBtnSound();
				}

				private void OnSliderValueChanged(float pValue)
				{
						PlayBtnSound();
				}

				private void PlayBtnSound()
				{
						MonoSingletonPersistent<CSoundController>.GetInstance().PlaySound2D(soundName);
				}
		}
}
