/*
 * Component that gives its GameObject its own AudioSource copy of a registered sound, so each
 * object can play that sound independently of the shared entry. Play, pause, stop and fades go
 * back through CSoundController. When the handle is destroyed, it asks the controller to drop it
 * from the live list, unless the controller no longer exists.
 */
using UnityEngine;

namespace SolvoTix
{
		public class CSoundHandle : MonoBehaviourBase
		{
				public CSoundObject soundObject { get; private set; }

				/// <summary>
				/// False before Init, when no copy exists yet.
				/// </summary>
				public bool isPlaying => soundObject != null && soundObject.sourceAS.isPlaying;

				protected CSoundController cSoundController => MonoSingletonPersistent<CSoundController>.Instance;

				public bool loop
				{
						get { return soundObject.sourceAS.loop; }
						set { soundObject.sourceAS.loop = value; }
				}

				#region Init
				public void Init(CSoundObject pSourceSoundObject)
				{
						// Copies the shared sound's own volume (before the master volume), clip and
						// spatial blend. The new AudioSource goes on this handle's GameObject.
						soundObject = new CSoundObject(pSourceSoundObject.soundName,
								pSourceSoundObject.volume, pSourceSoundObject.clip, pSourceSoundObject.sourceAS.spatialBlend, gameObject);
				}

				#endregion

				#region Main Methods
				public void Play()
				{
						cSoundController.PlaySound(this);
				}

				public void Pause()
				{
						cSoundController.PauseSound(this);
				}

				public void Stop()
				{
						cSoundController.StopSound(this);
				}

				public void FadeIn(float pDelay = 1f)
				{
						cSoundController.PlaySound(this, pDelay);
				}

				public void FadeOut(float pDelay = 1f)
				{
						cSoundController.StopSound(this, pDelay);
				}

				public override void Destroy()
				{
						cSoundController.DestroyHandle(this);
				}

				protected override void OnDestroy()
				{
						if (MonoSingletonPersistent<CSoundController>.IsNull)
								return;

						MonoSingletonPersistent<CSoundController>.Instance.OnDestroyed(this);
				}
				#endregion
		}
}
