// The engine's part: the "MainMenu" scene, built in code.
using CraftingDead;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
	#region MainMenu
	/// <summary>
	/// The main menu with its saved worlds, the new-world form and the options.
	/// </summary>
	static void BuildMainMenu()
	{
		GameObject tCanvas = Ui("Canvas", null);

		GameObject tMain = Ui("MainMenu", tCanvas);
		CUIMainMenu tMainMenu = Add<CUIMainMenu>(tMain);
		Label("Title", tMain, "MainMenu.Title");
		Button("ButtonCreateNewWorld", tMain, "MainMenu.CreateNewWorld", tMainMenu.ButtonCreateNewWorldAction);
		Button("ButtonOptions", tMain, "MainMenu.Options", tMainMenu.ButtonOptionsAction);
		Label("LoadWorldTitle", tMain, "MainMenu.LoadWorld");
		LoadList(tMain);

		GameObject tCreate = Menu("CreateNewWorld", tCanvas, false);
		Toggle tCreative = Toggle("ToggleCreative", tCreate, "CreateNewGameMenu.Creative", true);
		Toggle tSurvival = Toggle("ToggleSurvival", tCreate, "CreateNewGameMenu.Survival", false);
		// The two toggles form one group: turning one on turns the other off.
		tCreative.onValueChanged.AddListener(pOn => tSurvival.isOn = !pOn);
		tSurvival.onValueChanged.AddListener(pOn => tCreative.isOn = !pOn);
		Slider tSize = Slider("SliderWorldSize", tCreate, "CreateNewGameMenu.WorldSize", 4, 8, 6, null);
		tSize.wholeNumbers = true;
		CUICreateNewWorld tCreateNewWorld = Add<CUICreateNewWorld>(tCreate, "toggleCreative", tCreative, "toggleSurvival", tSurvival,
			"sliderWorldSize", tSize, "worldNameText", Label("WorldName", tCreate, null), "worldNamePlaceholder", Label("WorldNamePlaceholder", tCreate, null));
		Button("ButtonNewGame", tCreate, "CreateNewGameMenu.Create", tCreateNewWorld.ButtonNewGameAction);
		Button("ButtonBack", tCreate, "Menu.Back", tCreateNewWorld.ButtonBackAction);

		GameObject tOptions = Menu("OptionsMenu", tCanvas, false);
		CUIOptionsMenu tOptionsMenu = Add<CUIOptionsMenu>(tOptions);
		OptionSliders(tOptionsMenu, tOptionsMenu.SliderRenderDistanceMove, tOptionsMenu.SliderSensitivityMove);
		Button("ButtonBack", tOptions, "Menu.Back", tOptionsMenu.ButtonBack);

		GameObject tController = Go("MainGameController");
		Add<CMainGameController>(tController, "menuManager", Add<CMainMenuManager>(tController,
			"mainMenuGO", tMain, "optionsMenuGO", tOptions, "createNewWorldMenuGO", tCreate));
	}

	/// <summary>
	/// The render distance (in tens of metres) and sensitivity sliders of an options menu.
	/// </summary>
	static void OptionSliders(MonoBehaviour pMenu, UnityAction<float> pRenderDistance, UnityAction<float> pSensitivity)
	{
		Set(pMenu, "renderDistanceSlider", Slider("SliderRenderDistance", pMenu.gameObject, "OptionsMenu.RenderDistance", 2, 10, 2, pRenderDistance),
			"sensitivitySlider", Slider("SliderSensitivity", pMenu.gameObject, "OptionsMenu.Sensitivity", 1, 20, 1, pSensitivity));
	}
	#endregion
}
