using UnityEngine;

namespace SolvoTix
{
		public class CConfigSoundBase : MonoBehaviour
		{
				protected System.Collections.Generic.Dictionary<string, CSoundObject> _sounds = new System.Collections.Generic.Dictionary<string, CSoundObject>();

				/// <summary>
				/// Each read builds a new dictionary. Adding or removing entries on it leaves
				/// _sounds unchanged, but the CSoundObject instances are shared.
				/// </summary>
				public System.Collections.Generic.Dictionary<string, CSoundObject> sounds {
						get {
								// NOTE: Return a copy so that CSoundController can take stake in it.
								//       If client swaps or destroys it, not our job.
								return new System.Collections.Generic.Dictionary<string, CSoundObject>(_sounds);
						}
				}

				#region Methods
				public virtual void Init()
				{
				}

				protected void AddSound(CSoundObject pSoundObject)
				{
						// The sound name is the key, so two sounds with the same name throw here.
						_sounds.Add(pSoundObject.soundName, pSoundObject);
				}
				#endregion
		}
}
