/*
 * A sound entry for music: it starts out looping, scales with the music master volume instead of
 * the effects one, and is switched off by the controller's music flag. An optional tag lets the
 * controller pick tracks by group.
 */
using UnityEngine;

namespace SolvoTix
{

		public class CMusicObject : CSoundObject
		{
				public string tag;


				public CMusicObject(string pAudioName, float pAudioVolume, string pSoundPath, float pSpatialBlend = 0f)
						: base(pAudioName, pAudioVolume, pSoundPath, pSpatialBlend)
				{
						sourceAS.loop = true;
				}

				public CMusicObject(float pAudioVolume, string pSoundPath, float pSpatialBlend = 0f)
						: base(pAudioVolume, pSoundPath, pSpatialBlend)
				{
						sourceAS.loop = true;
				}

				/// <summary>
				/// Chains to the named constructor with the default spatial blend of 0, so tagged
				/// tracks are fully 2D.
				/// </summary>
				public CMusicObject(string pAudioName, float pAudioVolume, string pSoundPath, string pTag)
						: this(pAudioName, pAudioVolume, pSoundPath)
				{
						tag = pTag;
				}

				protected override bool isEnabled
				{
						get { return enabled && cSoundController.musicEnabled; }
				}

				public override void OnVolumeChanged()
				{
						sourceAS.volume = volume * cSoundController.musicMasterVolume;
				}

				public override void OnEnabledChanged()
				{
						if (!isEnabled) {
								StopSound(); // NOTE: Called after enabled=false resets fade state to None
						}
				}
		}
}
