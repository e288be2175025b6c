using UnityEngine;

namespace SolvoTix
{

		public class CSoundObject
		{
				/// <summary>
				/// Clips are loaded from Resources under this folder, e.g.
				/// "Sounds/Music/jazzMusic_01".
				/// </summary>
				private const string C_DEFAULT_SOUND_FOLDER = "Sounds/";

				public AudioSource sourceAS;
				public GameObject sourceGO;
				public Transform sourceTR;
				public AudioClip clip;
				public string soundName;



				protected enum EFadeState
				{
						None,
						FadeIn,
						FadeOut,
				}

				protected EFadeState fadeState;
				protected float _volume;
				protected bool _enabled;


				/// <summary>
				/// The name is the path with "/" replaced by ".", e.g.
				/// "Enviroment/Collectable/MoneyPlus" becomes "Enviroment.Collectable.MoneyPlus".
				/// </summary>
				public CSoundObject(float pAudioVolume, string pSoundPath, float pSpatialBlend = 0f)
						: this(pSoundPath.Replace("/", "."), pAudioVolume, pSoundPath, pSpatialBlend)
				{
				}
				public CSoundObject(string pAudioName, float pAudioVolume, string pSoundPath, float pSpatialBlend = 0f, GameObject pGameObject = null)
						: this(pAudioName, pAudioVolume, Resources.Load<AudioClip>(C_DEFAULT_SOUND_FOLDER + pSoundPath), pSpatialBlend, pGameObject)
				{
				}

				public CSoundObject(string pAudioName, float pAudioVolume, AudioClip pAudioClip, float pSpatialBlend = 0f, GameObject pGameObject = null)
				{
						clip = pAudioClip;

						string goName = "AudioSource_" + pAudioName;

						// Uses the given GameObject, or else a new one named "AudioSource_" plus
						// the sound name.
						sourceGO = pGameObject ?? new GameObject(goName);
						sourceTR = sourceGO.transform;
						sourceAS = sourceGO.AddComponent<AudioSource>();
						sourceAS.playOnAwake = false;
						sourceAS.clip = clip;
						sourceAS.spatialBlend = pSpatialBlend;

						soundName = pAudioName;
						// The volume setter reads the controller singleton, so a controller
						// instance must be reachable at construction.
						volume = pAudioVolume;
						enabled = true;

						fadeState = EFadeState.None;
				}

				protected CSoundController cSoundController => MonoSingletonPersistent<CSoundController>.Instance;

				public virtual float volume
				{
						get { return _volume; }
						set {
								_volume = value;
								OnVolumeChanged();
						}
				}

				public virtual bool enabled
				{
						get { return _enabled; }
						set {
								_enabled = value;
								OnEnabledChanged();
						}
				}

				protected virtual bool isEnabled => enabled && cSoundController.soundEffectsEnabled;

				/// <summary>
				///  Called when "this.volume" or global effects volume changes
				/// </summary>
				public virtual void OnVolumeChanged()
				{
						// Effective volume is own volume times master, e.g. 0.8 * 0.5 = 0.4.
						sourceAS.volume = volume * cSoundController.soundEffectsMasterVolume;
				}

				/// <summary>
				///  Called when "this.enabled" or global effects enabled changes
				/// </summary>
				public virtual void OnEnabledChanged()
				{
						if (!isEnabled) {
								StopSound(); // NOTE: Called after enabled=false resets fade state to None
						}
				}

				#region Main Methods
				public void PlaySound(Vector3? pPosition = null, bool pIs2DSound = false)
				{
						// A muted sound, or one with effects off, does not start.
						if (!isEnabled)
								return;

						//Set the position if necessary
						if (pPosition != null)
								sourceTR.position = pPosition.Value;
						else if (pIs2DSound)
								sourceAS.spatialBlend = 0.0f;


						// A fade that is running is cancelled if the source is still playing. If
						// the source was paused, the fade tween is resumed instead.
						if (fadeState != EFadeState.None) {
								// NOTE: There is this weird "resume" semantic where if the AudioSource is still playing but the game object
								//       is paused, calling sourceAS.Play() again changes fade.
								if (sourceAS.isPlaying) {
										StopFadeEffect();
								} else {
										LeanTween.resume(sourceGO);
								}
						}

						sourceAS.Play();
				}

				public void PauseSound()
				{
						if (fadeState != EFadeState.None) {
								// The fade tween is paused too, so the fade picks up where it
								// stopped on the next play.
								LeanTween.pause(sourceGO);
						}

						sourceAS.Pause();
				}

				public void StopSound()
				{
						sourceAS.Stop();
						StopFadeEffect();
				}

				private void StopFadeEffect()
				{
						if (fadeState == EFadeState.None) {
								return;
						}

						// Passing true runs the onComplete callback, which restores the volume
						// and, for a fade-out, stops the source.
						LeanTween.cancel(sourceGO, true); // NOTE: Calls callback
						fadeState = EFadeState.None;
				}
				#endregion

				#region Fade Methods
				public void FadeIn(float pDelay, Vector3? pPosition = null, bool pIs2DSound = false)
				{
						if (!isEnabled)
								return;

						StopFadeEffect();
						// The target volume is read before zeroing, and the fade runs from 0 back
						// up to it.
						float defaultVolume = sourceAS.volume;
						sourceAS.volume = 0;
						PlaySound(pPosition, pIs2DSound);
						fadeState = EFadeState.FadeIn;
						LeanTween.value(sourceGO, SetVolume, 0f, defaultVolume, pDelay).setOnComplete(() => {
								fadeState = EFadeState.None;
								sourceAS.volume = defaultVolume;
						});
				}

				/// <summary>
				/// Fade the soundclip specifying a time in seconds
				/// </summary>
				public void FadeOut(float pDelay)
				{
						if (!isEnabled)
								return;

						StopFadeEffect();
						// The start volume is kept so the source gets it back after it stops.
						float defaultVolume = sourceAS.volume;
						fadeState = EFadeState.FadeOut;
						LeanTween.value(sourceGO, SetVolume, defaultVolume, 0f, pDelay)
								.setOnComplete(() => {
								sourceAS.Stop(); //Stop the sound after the time set and then reset the volume
								fadeState = EFadeState.None;
								sourceAS.volume = defaultVolume;
						});
				}

				/// <summary>
				/// Sets the volume of the audio
				/// </summary>
				/// <param name="pValue">New value.</param>
				private void SetVolume(float pValue)
				{
						sourceAS.volume = pValue;
				}
				#endregion
		}
}
