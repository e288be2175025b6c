/*
 * Checks the main menu and its options through the game's text commands. The first test drives one
 * separate game process from menu to menu with clicks and Escape, until Escape on the main menu
 * ends it. The second sets options in one process, then starts the game in the test's own process
 * on the same data folder to read the sliders back and watch the camera's far plane in a new
 * world.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 1 and 2: the main menu's menus, and the options.
/// </summary>
public class JobMenuTests
{
	[Fact]
	public void MainMenuOpensAndClosesItsMenusAndEscapeWithNoneOpenQuits()
	{
		var tGame = new HostRunner();
		Assert.Contains("menu: (none)\nTitle: Crafting Dead\nButtonCreateNewWorld: Create New World", tGame.Send("show"));
		string tCreate = tGame.Send("click ButtonCreateNewWorld", "show");
		Assert.Contains("menu: CreateNewWorld", tCreate);
		Assert.Contains("WorldNamePlaceholder: Default World", tCreate);
		Assert.Contains("menu: (none)", tGame.Send("click ButtonBack", "show"));
		// A held Escape closes the one menu and does not go on to quit.
		Assert.Contains("menu: (none)", tGame.Send("click ButtonCreateNewWorld", "key Escape 0.1", "show"));
		Assert.Contains("SliderSensitivity: Sensitivity", tGame.Send("click ButtonOptions", "show"));
		string tBack = tGame.Send("key Escape", "show");
		Assert.Contains("menu: (none)", tBack);
		Assert.DoesNotContain("SliderSensitivity", tBack);
		// Escape on the main menu quits: the game reads no more commands.
		Assert.DoesNotContain("menu:", tGame.Quit("key Escape", "show"));
	}

	[Fact]
	public void OptionsAreKeptForTheNextRunAndTheCameraFarPlaneFollowsInGame()
	{
		var tFirst = new HostRunner();
		// Quit waits for that process to end, so the in-process game starts only after it.
		tFirst.Quit("click ButtonOptions", "set SliderRenderDistance 8", "set SliderSensitivity 12");

		InProcess.Start(tFirst.dataPath);
		InProcess.Do("click ButtonOptions");
		Assert.Equal(8, InProcess.Find<Slider>("SliderRenderDistance").value);
		Assert.Equal(12, InProcess.Find<Slider>("SliderSensitivity").value);
		InProcess.Do("click ButtonBack", "click ButtonCreateNewWorld", "set SliderWorldSize 4", "click ButtonNewGame", "wait 2");
		// Render distance 8 gave 80, and 3 gives 30 below: the far plane is ten times the setting.
		Assert.Equal(80, Camera.main.farClipPlane);
		InProcess.Do("click ButtonPause", "click ButtonOptions", "set SliderRenderDistance 3", "set SliderSensitivity 2");
		Assert.Equal(30, Camera.main.farClipPlane);
		// Read from the persistent game object, so the new value outlasts the options menu.
		Assert.Equal(2, SolvoTix.MonoSingletonPersistent<CraftingDead.CCraftingDead>.Instance.sensitivity);
	}
}
