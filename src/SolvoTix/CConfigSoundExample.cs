/*
 * Fills the sound table that a CSoundController copies when it initializes: three effects and four
 * music tracks. Effects are named from their path with slashes turned into dots, e.g.
 * "Enviroment/Collectable/MoneyPlus" becomes "Enviroment.Collectable.MoneyPlus". Music tracks take
 * explicit names and a tag that PlayMusicByTag and SwitchMusic use to group them. AddSound uses
 * Dictionary.Add, so a repeated name throws.
 */
using UnityEngine;

namespace SolvoTix
{
		public class CConfigSoundExample : CConfigSoundBase
		{
				#region Inspector Variables
				#endregion

				#region Methods
				#region Init and Setup
				public override void Init()
				{
						//ENVIROMENT ASSETS
						CSoundObject soundObject = new CSoundObject(1f, "Enviroment/Collectable/MoneyPlus", 1.0f);
						AddSound(soundObject);


						soundObject = new CSoundObject(1f, "Enviroment/Collectable/GetIOneoffItem", 1.0f);
						AddSound(soundObject);


						soundObject = new CSoundObject(1f, "Specials/Actions/WeaponsChanger", 1.0f);
						AddSound(soundObject);


						//MUSIC	
						CMusicObject musicObject = new CMusicObject("dramaticEntrance", 1f, "Music/dramaticEntrance", "dramatic");
						AddSound(musicObject);

						musicObject = new CMusicObject("dramaticSilentMusic", 1f, "Music/dramaticSilentMusic", "dramatic");
						AddSound(musicObject);

						musicObject = new CMusicObject("jazzMusic_01", 1f, "Music/jazzMusic_01", "jazz");
						AddSound(musicObject);

						musicObject = new CMusicObject("jazzMusic_02", 1f, "Music/jazzMusic_02", "jazz");
						AddSound(musicObject);
				}
				#endregion

				#endregion

		}
}
