using System;
using System.Collections;
using System.Collections.Generic;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SolvoTixScene;

public class CSingletonExample : MonoSingleton<CSingletonExample> { }

public class CPersistentExample : MonoSingletonPersistent<CPersistentExample>
{
	public int loaded;

	public override void OnLoaded() { loaded++; }
}

public class CSettingsExample : AutoSerializedAsset<CSettingsExample>
{
	public int volume;
	public string title;
}

public class CMissingSettings : AutoSerializedAsset<CMissingSettings> { }

/// <summary>
/// SolvoTix's core: singletons, timers, settings assets, translation, the menu stack and analytics.
/// </summary>
public class SolvoTixCoreTests
{
	[Fact]
	public void SingletonsFindTheSceneInstanceDestroyDuplicatesOrMakeOne()
	{
		Reset();
		CSingletonExample first = null;
		Load(() => { first = Add<CSingletonExample>("A"); Add<CSingletonExample>("B"); });
		Assert.Same(first, CSingletonExample.Instance);
		Engine.Frame();
		Assert.Single(UnityEngine.Object.FindObjectsOfType<CSingletonExample>());

		// None in the scene: a persistent one is made (OnLoaded once) and outlives the next scene, whose duplicate goes.
		CPersistentExample made = CPersistentExample.Instance;
		Assert.Equal("#(SP)CPersistentExample", made.name);
		Load(() => Add<CPersistentExample>("Duplicate"));
		Engine.Frame();
		Assert.Same(made, CPersistentExample.Instance);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<CPersistentExample>());
		Assert.Equal(1, made.loaded);

		// With a "#Full.Type.Name" prefab, the singleton is made from it.
		Reset();
		Engine.RegisterPrefab("#CSingletonExample", Engine.CreatePrefab("Prefab", g => { g.AddComponent<CSingletonExample>(); new GameObject("Part").transform.SetParent(g.transform); }));
		CSingletonExample fromPrefab = CSingletonExample.Instance;
		Assert.Equal("#(S)CSingletonExample", fromPrefab.name);
		Assert.Equal("Part", fromPrefab.transform.GetChild(0).name);
	}

	[Fact]
	public void TimersFireOnceNTimesOrUntilStoppedAndPoolTimersGoBackToThePool()
	{
		Reset();
		CConfigEditor host = null;
		Load(() => host = Add<CConfigEditor>("Host"));
		int once = 0, thrice = 0, forever = 0, pooled = 0;
		host.Timer(() => once++, 0.1f);
		host.Timer(() => thrice++, 0.1f, 3, 0.1f);
		IEnumerator repeat = host.Timer(() => forever++, 0f, 0.1f);
		CPoolTimer timer = host.PoolTimer(() => pooled++, 0.1f, 2, 0.1f);
		Engine.Frames(1f);
		Assert.Equal(1, once);
		Assert.Equal(3, thrice);
		Assert.Equal(2, pooled);
		Assert.False(timer.gameObject.activeSelf);
		Assert.InRange(forever, 5, 10);

		host.StopTimer(repeat);
		// Reused for one call, it no longer waits the earlier pause.
		Assert.Same(timer, host.PoolTimer(() => pooled++, 0f));
		Engine.Frames(0.06f);
		Assert.Equal(3, pooled);
		int stopped = forever;
		Engine.Frames(0.5f);
		Assert.Equal(stopped, forever);
		Assert.Equal(3, pooled);

		// CTimer's delta is real time, 0 on its first frame.
		CTimer clock = CTimer.Instance;
		Engine.Frame();
		Assert.Equal(0f, clock.deltaTime);
		Engine.Frame();
		Assert.Equal(0.02f, clock.deltaTime, 4);

		// Also when Init comes before its first Update, as the ad controller calls it.
		Reset();
		Engine.Frame();
		clock = CTimer.Instance;
		clock.Init();
		Engine.Frame();
		Assert.Equal(0f, clock.deltaTime);
	}

	[Fact]
	public void SettingsAssetLoadsFromResourcesOnceOrIsNullWhenMissing()
	{
		Reset();
		CSettingsExample settings = CSettingsExample.Asset;
		Assert.Equal(7, settings.volume);
		Assert.Equal("Loaded", settings.title);
		Assert.Same(settings, CSettingsExample.Instance);
		Assert.Null(CMissingSettings.Asset);
	}

	[Fact]
	public void ChangingLanguageRelabelsTextsAndNewEntriesFallBackToEnglish()
	{
		Reset();
		Text day = null, night = null;
		Load(() =>
		{
			day = Add<Text>("Day");
			Add<CTextTranslation>(day.gameObject, "key", "DayController.Day");
			night = Add<Text>("Night");
			Add<CTextTranslation>(night.gameObject, "key", "DayController.Night");
		});
		Engine.Frame();
		CTranslation translation = CTranslation.Instance;
		Assert.Equal("en", translation.CurrentLanguage);
		Assert.Equal("Day", day.text);

		int changes = 0;
		translation.OnLanguageChanged += t => changes++;
		translation.ChangeLanguage("xx");
		Assert.Equal(1, changes);
		Assert.Equal("Tag", day.text);
		Assert.Equal("Night", night.text);

		// A key marked new in English too has no text, formatted or not.
		Field(typeof(CTranslation), "defaultTranslationData").SetValue(translation, new CTranslationData("xx"));
		Assert.Null(translation.GetText("DayController.Night", 1));
	}

	[Fact]
	public void MenuStackHidesAndShowsBackAndPausesAboveTheFirstMenu()
	{
		Reset();
		CMenuManager manager = null;
		GameObject hud = null, pause = null, options = null;
		Load(() =>
		{
			manager = Add<CMenuManager>("Menus");
			hud = new GameObject("Hud");
			pause = Add<CAddMenuComponent>("Pause", "menuName", "PausaMenu").gameObject;
			options = new GameObject("Options");
		});
		var paused = new List<bool>();
		var screens = new List<string>();
		manager.AddMenu("InGameMenu", hud, false);
		manager.AddMenu(pause.GetComponent<CAddMenuComponent>());
		manager.AddMenu("OptionsMenu", options, true);
		manager.SetShowMenuAction(paused.Add);
		manager.SetGoogleAnalytics(screens.Add);
		Assert.True(pause.activeSelf);
		Assert.False(options.activeSelf);
		Assert.Equal(string.Empty, manager.GetActualMenu());

		manager.ShowMenu("InGameMenu");
		manager.ShowMenu("PausaMenu", false);
		manager.ShowMenu("OptionsMenu");
		Assert.Equal("OptionsMenu", manager.GetActualMenu());
		Assert.True(hud.activeSelf);
		Assert.False(pause.activeSelf);

		manager.CloseActualMenu(true);
		Assert.True(pause.activeSelf);
		Assert.False(options.activeSelf);
		manager.CloseActualMenu(true);
		Assert.Equal("InGameMenu", manager.GetActualMenu());
		Assert.Equal(new[] { false, true, true, true, false }, paused);
		Assert.Equal(new[] { "InGameMenu", "PausaMenu", "OptionsMenu" }, screens);
	}
}
