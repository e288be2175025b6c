using SolvoTix;
using SolvoTix.Sound;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SolvoTixScene;

/// <summary>
/// CSoundController with the example sound set, as the "#SolvoTix.CSoundController" prefab makes it.
/// </summary>
public class SolvoTixSoundTests
{
	const string MONEY = "Enviroment.Collectable.MoneyPlus", WEAPONS = "Specials.Actions.WeaponsChanger";

	static CSoundController NewSoundController()
	{
		Reset();
		Engine.RegisterPrefab("#SolvoTix.CSoundController", Engine.CreatePrefab("Sound", g =>
		{
			g.AddComponent<CConfigSoundExample>();
			g.AddComponent<CSoundController>();
		}));
		return CSoundController.Instance;
	}

	static AudioSource Source(CSoundController pSound, string pName)
	{
		return pSound.GetSoundObject(pName).sourceAS;
	}

	[Fact]
	public void SoundsAndMusicPlayFadeAndStopByNameAndTagUnderTheSwitches()
	{
		CSoundController sound = NewSoundController();
		AudioSource money = Source(sound, MONEY), jazz = Source(sound, "jazzMusic_01"), drama = Source(sound, "dramaticEntrance");
		sound.PlaySound2D(MONEY);
		Assert.True(money.isPlaying);
		sound.StopSound(MONEY);
		Assert.False(money.isPlaying);

		sound.PlayMusicByTag("jazz", 0, 1f);
		Engine.Frames(0.5f);
		Assert.InRange(jazz.volume, 0.4f, 0.6f);
		Engine.Frames(0.6f);
		Assert.Equal(1f, jazz.volume);

		// Switching stops the jazz at once; the fade-out stops the music, then gives its volume back.
		sound.SwitchMusic("dramatic", 0);
		Assert.False(jazz.isPlaying);
		sound.StopMusicByTag("dramatic", 1f);
		Engine.Frames(0.5f);
		Assert.True(drama.isPlaying);
		Assert.InRange(drama.volume, 0.4f, 0.6f);
		Engine.Frames(0.6f);
		Assert.False(drama.isPlaying);
		Assert.Equal(1f, drama.volume);

		sound.musicMasterVolume = 0.5f;
		sound.soundEffectsMasterVolume = 0.25f;
		Assert.Equal(0.5f, jazz.volume);
		Assert.Equal(0.25f, money.volume);
		// A handle on another object plays as loud as the shared sound; an unknown name gives none.
		GameObject speaker = new GameObject("Speaker");
		Assert.Equal(0.25f, sound.PlaySoundGO(MONEY, speaker).soundObject.sourceAS.volume);
		Assert.Null(sound.PlaySoundGO("Unknown", speaker));

		sound.PlayMusicByTag("jazz");
		sound.PlaySound2D(MONEY);
		sound.musicEnabled = false;
		Assert.False(jazz.isPlaying);
		Assert.True(money.isPlaying);
		sound.soundEffectsEnabled = false;
		Assert.False(money.isPlaying);
		sound.PlaySound2D(MONEY);
		Assert.False(money.isPlaying);

		// A config added after the controller's Awake is taken by the first play call.
		Reset();
		GameObject late = new GameObject("Late");
		sound = late.AddComponent<CSoundController>();
		late.AddComponent<CConfigSoundExample>();
		sound.PlayRandMusic();
		Assert.True(sound.isInit);
	}

	[Fact]
	public void ClicksPlayTheirSounds()
	{
		CSoundController sound = NewSoundController();
		Button button = null;
		Toggle toggle = null;
		Load(() =>
		{
			button = Add<Button>("Button");
			Add<CButtonSound>(button.gameObject, "soundName", MONEY);
			toggle = Add<Toggle>("Toggle");
			Add<CSoundComponent>(toggle.gameObject, "soundName", WEAPONS);
		});
		button.onClick.Invoke();
		toggle.isOn = !toggle.isOn;
		Assert.True(Source(sound, MONEY).isPlaying);
		Assert.True(Source(sound, WEAPONS).isPlaying);
	}
}
