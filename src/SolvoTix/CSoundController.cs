/*
 * Singleton that loads the sound table from a CConfigSoundBase on its own GameObject and plays,
 * fades, pauses and stops sounds by name, by tag or through per-object handles. Init copies the
 * table once and parents each shared AudioSource under the controller. The name-, tag- and
 * list-based entry points call Init first, so loading still happens if Awake found no config.
 * Sounds are split lazily into effects and music lists, and the master volume and enabled setters
 * push changes to those lists and to live handles. Play and stop requests all go through
 * ToggleSoundObjectActive, which fades when given a delay.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SolvoTix {
		public class CSoundController : MonoSingletonPersistent<CSoundController>
		{
				#region Fields
				/// <summary>
				/// Null until Init succeeds; keyed by sound name.
				/// </summary>
				private Dictionary<string, CSoundObject> soundObjectList;

				private List<CSoundObject> _soundEffectsObjects;
				/// <summary>
				/// Built on first read and then cached, so soundObjectList must already be filled.
				/// Everything that is not a CMusicObject counts as an effect.
				/// </summary>
				private List<CSoundObject> soundEffectsObjects
				{
						get {
								if (_soundEffectsObjects == null) {
										_soundEffectsObjects = new List<CSoundObject>();
										foreach (CSoundObject soundObject in soundObjectList.Values) {
												if (!(soundObject is CMusicObject)) { // is not CMusicObject
														_soundEffectsObjects.Add(soundObject);
												}
										}
								}

								return _soundEffectsObjects;
						}
				}

				private List<CMusicObject> _musicObjects;
				/// <summary>
				/// Cache for GetMusicByTag: one list per tag ever asked for, including empty lists
				/// for unknown tags.
				/// </summary>
				private Dictionary<string, List<CMusicObject>> musicByTag = new Dictionary<string, List<CMusicObject>>();
				private List<CMusicObject> musicObjects
				{
						get {
								if (_musicObjects == null) {
										_musicObjects = new List<CMusicObject>();
										foreach (CSoundObject soundObject in soundObjectList.Values) {
												CMusicObject musicObject = soundObject as CMusicObject;
												if (musicObject != null) {
														_musicObjects.Add(musicObject);
												}
										}
								}

								return _musicObjects;
						}
				}

				/// <summary>
				/// Per-GameObject copies made by CreateHandle; a handle's OnDestroy removes it
				/// again through OnDestroyed.
				/// </summary>
				private List<CSoundHandle> soundEffectsLiveObjects = new List<CSoundHandle>();
				private bool _soundEffectsEnabled = true;
				private bool _musicEnabled = true;
				private float _soundEffectsMasterVolume = 1f;
				private float _musicMasterVolume = 1f;
				#endregion

				public bool isInit		{ get; private set; }

				public bool soundEffectsEnabled
				{
						get { return _soundEffectsEnabled; }
						set {
								// The field is set before the loops because each OnEnabledChanged
								// reads it back through isEnabled and stops its source when that
								// is false. Turning effects back on restarts nothing.
								Init();

								_soundEffectsEnabled = value;
								// Handles own separate AudioSources, so they are updated apart
								// from the shared entries.
								foreach (CSoundHandle soundHandle in soundEffectsLiveObjects) {
										soundHandle.soundObject.OnEnabledChanged();
								}

								foreach (CSoundObject soundObject in soundEffectsObjects) {
										soundObject.OnEnabledChanged();
								}
						}
				}

				public bool musicEnabled
				{
						get { return _musicEnabled; }
						set {
								Init();

								_musicEnabled = value;
								foreach (CMusicObject musicObject in musicObjects) {
										musicObject.OnEnabledChanged();
								}
						}
				}

				public float soundEffectsMasterVolume
				{
						get { return _soundEffectsMasterVolume; }
						set {
								Init();

								// Each OnVolumeChanged sets its AudioSource to its own volume
								// times this master, e.g. a sound at 0.5 with a master of 0.8
								// plays at 0.4.
								_soundEffectsMasterVolume = value;
								foreach (CSoundHandle soundHandle in soundEffectsLiveObjects) {
										soundHandle.soundObject.OnVolumeChanged();
								}

								foreach (CSoundObject soundObject in soundEffectsObjects) {
										soundObject.OnVolumeChanged();
								}
						}
				}

				public float musicMasterVolume
				{
						get { return _musicMasterVolume; }
						set {
								Init();

								_musicMasterVolume = value;
								foreach (CMusicObject musicObject in musicObjects) {
										musicObject.OnVolumeChanged();
								}
						}
				}

				#region Init
				protected override void Awake()
				{
						base.Awake();

						// When no config is attached here, later Init calls look for one on this
						// GameObject again.
						CConfigSoundBase configSound = gameObject.GetComponent<CConfigSoundBase>();
						if (configSound != null) {
								Init(configSound);
						}
				}
				#endregion

				#region Private Methods
				private void ToggleSoundObjectActive(
					CSoundObject pSoundObject, bool pValue,
					float pDelay, Vector3? pPosition = null, bool pIs2DSound = false)
				{
						// A positive delay fades over that many seconds; zero or less acts at
						// once. Fading in, fading out and an immediate play do nothing while the
						// sound is disabled, but an immediate stop always goes through.
						if (pDelay > 0f) {
								if (pValue) {
										pSoundObject.FadeIn(pDelay, pPosition, pIs2DSound);
								} else {
										pSoundObject.FadeOut(pDelay);
								}
						} else {
								if (pValue) {
										pSoundObject.PlaySound(pPosition, pIs2DSound);
								} else {
										pSoundObject.StopSound();
								}
						}
				}

				private List<CMusicObject> GetMusicByTag(string pTag)
				{
						Init();

						List<CMusicObject> musicList;
						// Tags compare exactly and case-sensitively, so asking for "Jazz" when
						// tracks are tagged "jazz" caches an empty list.
						if (musicByTag.TryGetValue(pTag, out musicList)) {
								return musicList;
						}

						musicList = new List<CMusicObject>();
						foreach (CMusicObject music in musicObjects) {
								if (music.tag == pTag) {
										musicList.Add(music);
								}
						}
						musicByTag.Add(pTag, musicList);
						return musicList;
				}

				private CSoundHandle GetHandle(string pSoundName, GameObject pGameObject)
				{
						// Reuses the handle this GameObject already has for this name, so repeated
						// calls don't stack AudioSources. The null test also skips handles Unity
						// has already destroyed.
						foreach (CSoundHandle sound in soundEffectsLiveObjects) {
								if (sound == null) {
										continue;
								}

								// NOTE: Maybe use GetInstanceID in case of having more than one same soundname in the dictionary
								if (sound.gameObject == pGameObject && sound.soundObject.soundName == pSoundName) {
										return sound;
								}
						}

						// An unknown name, or an entry whose shared AudioSource is gone, yields
						// null and no component is added.
						CSoundObject soundObject = PrivateSoundObjectListTryGetValue(pSoundName);
						if (soundObject == null) {
								return null; //Error for calling a non-existing sound
						}


						// The handle gets its own AudioSource on pGameObject, so playing it leaves
						// the shared entry untouched.
						CSoundHandle soundHandle = pGameObject.AddComponent<CSoundHandle>();
						soundHandle.Init(soundObject);
						soundEffectsLiveObjects.Add(soundHandle);
						return soundHandle;
				}
				#endregion

				#region Public Methods
				public void Init(CConfigSoundBase soundConfig = null)
				{
						// isInit is set only after a config was found, so a call that finds none
						// can be retried later.
						if (isInit)
								return;

						if (soundConfig == null) {
								soundConfig = gameObject.GetComponent<CConfigSoundBase>();
						}

						if (soundConfig == null) {
								return;
						}

						soundConfig.Init();
						soundObjectList = new Dictionary<string, CSoundObject>(soundConfig.sounds);

						foreach (CSoundObject soundObject in soundObjectList.Values) {
								// Parenting under the controller makes the shared AudioSource
								// objects move and be destroyed with it.
								soundObject.sourceGO.transform.SetParent(transform);
						}
						isInit = true;
				}

				#region Creation methods
				/// <summary>
				/// Creates a sound handle.
				///  If its destroyed via CSoundController.DestroyHandle(), make sure you had called Init() on it
				/// </summary>
				/// <returns>The handle.</returns>
				/// <param name="pSoundName">Sound name.</param>
				/// <param name="pGameObject">GameObject to send the audio to</param>
				public CSoundHandle CreateHandle(string pSoundName, GameObject pGameObject = null)
				{
						Init();

						// Without a target, the handle lives on the controller's own GameObject.
						if (pGameObject == null) {
								pGameObject = gameObject;
						}
						return GetHandle(pSoundName, pGameObject);
				}
				#endregion

				#region Main Sound Methods
				public CSoundHandle PlaySoundGO(string pSoundName, GameObject pGameObject, bool pLoop = false, float pDelay = 0f)
				{
						CSoundHandle soundHandle = CreateHandle(pSoundName, pGameObject);
						if (soundHandle == null)
								return null;

						// Loop is set per object on the handle's own source, and the handle plays
						// wherever pGameObject is.
						soundHandle.soundObject.sourceAS.loop = pLoop;

						PlaySound(soundHandle, pDelay);
						return soundHandle;
				}

				public void PlaySound2D(string pSoundName, bool pLoop = false, float pDelay = 0f)
				{
						Init();

						CSoundObject soundObject = PrivateSoundObjectListTryGetValue(pSoundName);
						if (soundObject == null)
								return;

						// Loop is written onto the shared source and stays set for later plays of
						// the same name, including music played this way.
						soundObject.sourceAS.loop = pLoop;
						// The 2D path forces spatial blend to 0 on the shared source and never
						// restores it. An entry registered with a blend of 1 therefore stays at 0
						// when later played with a position.
						ToggleSoundObjectActive(soundObject, true, pDelay, pIs2DSound: true);
				}

				public void PlaySound(string pSoundName, Vector3 pPosition, bool pLoop = false, float pDelay = 0f)
				{
						Init();

						CSoundObject soundObject = PrivateSoundObjectListTryGetValue(pSoundName);
						if (soundObject == null)
								return;

						soundObject.sourceAS.loop = pLoop;
						// Moves the shared source to pPosition, so a name has one placement at a
						// time; use handles for several positions.
						ToggleSoundObjectActive(soundObject, true, pDelay, pPosition);
				}

				/// <summary>
				/// Shortcut for PlaySoundGO(pSoundName, pGameObject, pLoop, pDelay: 1f)
				/// </summary>
				public CSoundHandle PlaySoundFade(string pSoundName, GameObject pGameObject, bool pLoop = false)
				{
						return PlaySoundGO(pSoundName, pGameObject, pLoop, pDelay: 1f);
				}

				/// <summary>
				/// Main way to play a sound using the Handle
				/// </summary>
				/// <param name="pHandle"></param>
				public void PlaySound(CSoundHandle pHandle, float pDelay = 0f)
				{
						if (pHandle == null || pHandle.soundObject == null) {
								return;
						}

						ToggleSoundObjectActive(pHandle.soundObject, true, pDelay);
				}
				#endregion

				#region MISC
				public void PlayMusic(int pSoundIndex = 0, float pDelay = 0f)
				{
						Init();

						List<CMusicObject> music = musicObjects;
						// Indexes follow the order in which musicObjects enumerated the table, and
						// an index out of range is ignored.
						if (pSoundIndex < 0 || pSoundIndex >= music.Count)
								return;

						ToggleSoundObjectActive(music[pSoundIndex], true, pDelay);
				}

				public void PlayMusicByTag(string pTag, int pSoundIndex = 0, float pDelay = 0f)
				{
						Init();

						List<CMusicObject> music = GetMusicByTag(pTag);

						if (music.Count == 0)
								return;

						if (pSoundIndex < 0 || pSoundIndex >= music.Count)
								return;

						ToggleSoundObjectActive(music[pSoundIndex], true, pDelay);
				}

				public void PlayRandMusicByTag(string pTag, float pDelay = 0f)
				{
						Init();

						List<CMusicObject> music = GetMusicByTag(pTag);

						if (music.Count == 0)
								return;

						// The integer Random.Range excludes its maximum, so with the two "jazz"
						// tracks it returns 0 or 1.
						int index = Random.Range(0, music.Count);
						ToggleSoundObjectActive(music[index], true, pDelay);
				}

				public void PlayRandMusic(float pDelay = 0f)
				{
						Init();

						// With no music, Range(0, 0) returns 0, which PlayMusic's range check
						// rejects.
						PlayMusic(Random.Range(0, musicObjects.Count), pDelay);
				}

				public void PlayRandSound(string[] pSoundNames, float? pVolume = null, bool pLoop = false, float pDelay = 0f, Vector3? pPosition = null)
				{
						// pSoundNames needs at least one entry. With a position the pick plays in
						// 3D at that point, otherwise it plays as 2D.
						if (pPosition != null)
								PlaySound(pSoundNames[Random.Range(0, pSoundNames.Length)], pPosition.Value, pLoop, pDelay);
						else
								PlaySound2D(pSoundNames[Random.Range(0, pSoundNames.Length)], pLoop, pDelay);
				}

				public void PauseSound(CSoundHandle pHandle)
				{
						if (pHandle == null || pHandle.soundObject == null) {
								return;
						}

						pHandle.soundObject.PauseSound();
				}

				public void SwitchMusic(string pTag, int? pSoundIndex = null, float pDelay = 0f)
				{
						// Given a delay, all tracks fade out while the new one fades in over the
						// same time. If the new track was among them, its FadeIn cancels that
						// fade-out first.
						StopAllMusic(); //Stop all music

						// Without an index, a random track with that tag is chosen.
						if (!pSoundIndex.HasValue)
								PlayRandMusicByTag(pTag, pDelay);
						else
								PlayMusicByTag(pTag, pSoundIndex.Value, pDelay);
				}
				#endregion

				#region Stop Methods
				public void StopSound(string pSoundName, float pDelay = 0f)
				{
						Init();

						CSoundObject soundObject = PrivateSoundObjectListTryGetValue(pSoundName);
						if (soundObject == null)
								return;

						// Stops the shared entry only; handles copied from it keep playing.
						ToggleSoundObjectActive(soundObject, false, pDelay);
				}

				public void StopSound(CSoundHandle pHandle, float pDelay = 0f)
				{
						if (pHandle == null || pHandle.soundObject == null) {
								return;
						}

						ToggleSoundObjectActive(pHandle.soundObject, false, pDelay);
				}

				public void StopAllMusic(float pDelay = 0f)
				{
						Init();

						foreach (CMusicObject music in musicObjects) {
								ToggleSoundObjectActive(music, false, pDelay);
						}
				}

				public void StopMusicByTag(string pTag, float pDelay = 0f)
				{
						Init();

						List<CMusicObject> music = GetMusicByTag(pTag);

						if (music.Count == 0)
								return;

						foreach (CMusicObject m in music) {
								ToggleSoundObjectActive(m, false, pDelay);
						}
				}
				#endregion

				public void DestroyHandle(CSoundHandle pHandle)
				{
						// Removes the handle's own AudioSource and then the handle; its OnDestroy
						// then takes it off the live list.
						Destroy(pHandle.soundObject.sourceAS);
						Destroy(pHandle);
				}

				// Called from CSoundHandle
				public void OnDestroyed(CSoundHandle pHandle)
				{
						soundEffectsLiveObjects.Remove(pHandle);
				}

				public CSoundObject GetSoundObject(string pSoundName)
				{
						Init();

						return PrivateSoundObjectListTryGetValue(pSoundName);
				}
				#endregion

				private CSoundObject PrivateSoundObjectListTryGetValue(string pSoundName)
				{
						CSoundObject soundObject;
						if (!soundObjectList.TryGetValue(pSoundName, out soundObject)) {
								return null;
						}

						// Unity's null test here also catches an AudioSource that was destroyed,
						// so callers simply return.
						if (soundObject.sourceAS == null) {
								return null;
						}

						return soundObject;
				}
		}
}
