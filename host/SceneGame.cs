// The engine's part: the "Game" scene, built in code.
using System.Collections.Generic;
using CraftingDead;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	#region Game
	/// <summary>
	/// The menus of the scene being built, for the in-game menu manager.
	/// </summary>
	static List<CAddMenuComponent> menus;

	/// <summary>
	/// Registers the menu object under its own name.
	/// </summary>
	static void AddMenu(GameObject pMenu)
	{
		menus.Add(Add<CAddMenuComponent>(pMenu, "menuName", pMenu.name));
	}

	/// <summary>
	/// The world and its systems, the player (inactive until the world is ready), the HUD and the in-game menus.
	/// </summary>
	static void BuildGame()
	{
		menus = new List<CAddMenuComponent>();
		GameObject tControllerGo = Go("InGameController");
		CInGameController tController = Add<CInGameController>(tControllerGo);
		CInventoryManager tInventory = Add<CInventoryManager>(tControllerGo);

		// The ground under the world, its top at the foot of the lowest blocks: 10 x 10 at scale one, the world scales it to its size.
		GameObject tWorldGo = Go("World");
		GameObject tGround = Go("Ground", tWorldGo);
		tGround.transform.position = new Vector3(0, -1, 0);
		tGround.AddComponent<BoxCollider>().size = new Vector3(10, 1, 10);
		CWorld tWorld = Add<CWorld>(tWorldGo, "chunkPrefab", chunkPrefab, "chunksParent", Go("Chunks", tWorldGo).transform, "ground", tGround.transform);

		// Marks the world's centre block in the editor.
		GameObject tCube = Go("EditorCenterCube");
		tCube.transform.localScale = Vector3.one * 1.1f;
		tCube.AddComponent<BoxCollider>().isTrigger = true;
		tCube.SetActive(false);
		CGenerateLevel tLevel = Add<CGenerateLevel>(Go("LevelGenerator"), "editorCenterCube", tCube);

		CNpcManager tNpcs = Add<CNpcManager>(Go("NpcManager"), "spawningTimer", 20, "npcPrefabs", npcPrefabs,
			"forbiddenSpawningBlocks", new[] { EBlockType.Leafs1, EBlockType.Leafs2, EBlockType.Leafs3, EBlockType.Lava });
		CDayController tDay = Add<CDayController>(Go("DayController"), "skyboxDay", new Material(), "skyboxNight", new Material());

		GameObject tParticles = Go("BlockParticles");
		tParticles.AddComponent<ParticleSystem>();
		GameObject tOutline = Go("OutlineCube");
		tOutline.AddComponent<COutlineCube>();
		tOutline.SetActive(false);

		// The HUD.
		GameObject tCanvas = Ui("Canvas", null);
		GameObject tHud = Ui("InGameMenu", tCanvas);
		AddMenu(tHud);
		CUIInGameMenu tHudMenu = tHud.AddComponent<CUIInGameMenu>();
		GameObject tBar = Place(Ui("BottomBar", tHud), 640, 50, 800, 100);
		CBottomBarManager tBottomBar = tBar.AddComponent<CBottomBarManager>();
		// Eight slots, each a button with the count as its text, an icon and a selection mark.
		Image[] tIcons = new Image[8];
		Text[] tAmounts = new Text[8];
		GameObject[] tMarks = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			int tIndex = i;
			tAmounts[i] = Place(Button("Slot" + i, tBar, null, () => tBottomBar.ButtonSlotAction(tIndex)).gameObject, 100 * i - 350, 0, 100, 100).GetComponent<Text>();
			tIcons[i] = Add<Image>(Ui("Icon", tAmounts[i].gameObject));
			tMarks[i] = Ui("Selected", tAmounts[i].gameObject);
		}
		Set(tBottomBar, "slotIcons", tIcons, "slotAmounts", tAmounts, "slotSelectionMarks", tMarks);
		GameObject[] tHudObjects =
		{
			Place(Button("ButtonPause", tHud, "InGameMenu.Pause", tHudMenu.ButtonPausaMenuAction).gameObject, 1230, 670, 100, 100),
			Place(Button("ButtonInventory", tHud, "InGameMenu.Inventory", () => tController.menuManager.ShowMenu("InventoryMenu")).gameObject, 1130, 50, 100, 100),
			Place(Button("ButtonTurn", tHud, "InGameMenu.Turn", () => tController.playerManager.isRightClick = true).gameObject, 1230, 50, 100, 100),
			Label("Health", tHud, null).gameObject, Label("Armor", tHud, null).gameObject, Label("Clock", tHud, null).gameObject, tBar
		};
		Set(tHudMenu, "hudObjects", tHudObjects);
		Set(tDay, "uiText", tHudObjects[5].GetComponent<Text>());

		GameObject tSliderGo = Go("HealthSlider", tHud);
		Slider tBlockHealth = Ui("BlockHealth", tSliderGo).AddComponent<Slider>();
		tBlockHealth.gameObject.SetActive(false);
		CHealthSlider tHealthSlider = Add<CHealthSlider>(tSliderGo, "slider", tBlockHealth);

		// Three pickup notices, each fading out in two seconds and moved up by each newer one.
		CUIItemPickedComponent[] tNotices = new CUIItemPickedComponent[3];
		GameObject tPicked = Ui("ItemsPicked", tHud);
		for (int i = 0; i < 3; i++)
		{
			GameObject tNotice = Ui("ItemPicked" + i, tPicked);
			tNotices[i] = Add<CUIItemPickedComponent>(tNotice, "image", Add<Image>(Ui("Background", tNotice)), "itemImage", Add<Image>(Ui("Icon", tNotice)),
				"itemText", Label("ItemPickedText" + i, tNotice, "InGameMenu.ItemPicked"), "fadeSpeed", 0.5f, "moveYPosition", 60);
			tNotice.SetActive(false);
		}
		CUIItemPickedManager tPickedManager = Add<CUIItemPickedManager>(tPicked, "uiItems", tNotices);

		// The player: its camera with the hand picker, and the block in the hand below it.
		GameObject tPlayer = Go("Player");
		tPlayer.layer = LayerMask.NameToLayer("Ignore Raycast");
		CharacterController tBody = tPlayer.AddComponent<CharacterController>();
		tBody.radius = 0.3f;
		tBody.height = 1.8f;
		UnityStandardAssets.Characters.FirstPerson.FirstPersonController tWalker = tPlayer.AddComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>();
		GameObject tCamera = Go("MainCamera", tPlayer);
		CPainHUD tPain = Add<CPainHUD>(tPlayer, "painTexture", new Texture2D(1, 1), "arrowTexture", new Texture2D(32, 32), "deathTexture", new Texture2D(1, 1),
			"head", tCamera.transform);
		CFPSTouchController tTouch = Add<CFPSTouchController>(tPlayer, "painHud", tPain);
		tCamera.tag = "MainCamera";
		tCamera.transform.localPosition = new Vector3(0, 0.7f, 0);
		tCamera.AddComponent<Camera>();
		GameObject tHand = Go("HandChunk", tCamera);
		tHand.layer = tPlayer.layer;
		tHand.AddComponent<MeshFilter>();
		tHand.AddComponent<MeshRenderer>();
		CInHandChunk tHandChunk = tHand.AddComponent<CInHandChunk>();
		CHandPicker tPicker = Add<CHandPicker>(tCamera, "handSpeed", 0.25f, "outlineBox", tOutline.GetComponent<COutlineCube>(), "handChunk", tHandChunk,
			"healthSlider", tHealthSlider, "blockParticleSystem", tParticles, "blockParticleMaterial", new Material(),
			"allowedBlocksToBuild", new[] { "Chunk", "Ground", "EditorCenterCube" });
		CPlayerManager tPlayerManager = Add<CPlayerManager>(tPlayer, "handChunk", tHandChunk, "handPicker", tPicker, "healthText", tHudObjects[3].GetComponent<Text>(),
			"armorText", tHudObjects[4].GetComponent<Text>(), "bottomBar", tBottomBar, "inventory", tInventory, "painHud", tPain);
		tPlayer.SetActive(false);

		// The in-game menus.
		GameObject tPausa = Menu("PausaMenu", tCanvas);
		CUIPausaMenu tPausaMenu = tPausa.AddComponent<CUIPausaMenu>();
		Label("PausaTitle", tPausa, "PausaMenu.Title");
		Button("ButtonBackToGame", tPausa, "PausaMenu.BackToGame", tPausaMenu.ButtonBackToGameAction);
		Button("ButtonOptions", tPausa, "MainMenu.Options", tPausaMenu.ButtonOptionsMenuAction);
		Button("ButtonLoadGame", tPausa, "PausaMenu.LoadGame", tPausaMenu.ButtonLoadGameMenuAction);
		Button("ButtonSaveGame", tPausa, "PausaMenu.SaveGame", tPausaMenu.ButtonSaveGameMenuAction);
		Button("ButtonMainMenu", tPausa, "PausaMenu.MainMenu", tPausaMenu.ButtonBackToMainMenuAction);

		GameObject tOptions = Menu("InGameOptionsMenu", tCanvas);
		CUIPauseOptionsMenu tOptionsMenu = tOptions.AddComponent<CUIPauseOptionsMenu>();
		OptionSliders(tOptionsMenu, tOptionsMenu.SliderRenderDistanceMove, tOptionsMenu.SliderSensitivityMove);
		Button("ButtonBack", tOptions, "Menu.Back", tOptionsMenu.ButtonBack);

		foreach (string tName in new[] { "LoadGamePausaMenu", "LoadGameDeathMenu" })
		{
			GameObject tLoad = Menu(tName, tCanvas);
			Label("LoadTitle", tLoad, "MainMenu.LoadWorld");
			LoadList(tLoad);
			Button("ButtonBack", tLoad, "Menu.Back", tLoad.AddComponent<CUIPauseLoadGameMenu>().ButtonBack);
		}

		GameObject tDeath = Menu("DeathMenu", tCanvas);
		CUIDeathMenu tDeathMenu = tDeath.AddComponent<CUIDeathMenu>();
		Label("DeathTitle", tDeath, "DeathMenu.Title");
		Button("ButtonRespawn", tDeath, "DeathMenu.Respawn", tDeathMenu.ButtonRespawnAction);
		Button("ButtonLoadGame", tDeath, "PausaMenu.LoadGame", tDeathMenu.ButtonLoadGameMenuAction);
		Button("ButtonMainMenu", tDeath, "PausaMenu.MainMenu", tDeathMenu.ButtonBackToMainMenuAction);

		GameObject tHelp = Menu("FirstStartHelp", tCanvas);
		Label("HelpText", tHelp, "FirstStartHelp.Text");
		Button("ButtonOK", tHelp, "FirstStartHelp.OK", tHelp.AddComponent<CUIStartHelp>().ButtonOK);

		GameObject tInventoryGo = Menu("InventoryMenu", tCanvas);
		CInventoryMenuScript tInventoryMenu = Add<CInventoryMenuScript>(tInventoryGo, "inventoryItemPrefab", inventoryItemPrefab, "selectedFrames", new Sprite[3],
			"selectedCategoryArrows", new[] { Ui("ArrowArmor", tInventoryGo), Ui("ArrowCraft", tInventoryGo), Ui("ArrowBlock", tInventoryGo) },
			"itemsTableTransform", Ui("Items", tInventoryGo).transform, "columns", 5, "rows", 4);
		Button("ButtonArmor", tInventoryGo, "InventoryMenu.Armor", tInventoryMenu.ButtonArmor);
		Button("ButtonCraft", tInventoryGo, "InventoryMenu.Craft", tInventoryMenu.ButtonCraft);
		Button("ButtonBlock", tInventoryGo, "InventoryMenu.Block", tInventoryMenu.ButtonBlock);
		Button("ButtonBack", tInventoryGo, "Menu.Back", tInventoryMenu.ButtonBack);
		Set(tInventory, "inventoryMenuScript", tInventoryMenu);

		GameObject tLoading = Ui("LoadingScreen", tCanvas);
		Label("LoadingTitle", tLoading, "LoadingScreen.Title");
		CUILoadingScreen tLoadingScreen = Add<CUILoadingScreen>(tLoading, "progressText", Label("LoadingProgress", tLoading, null, "0 %"));

		GameObject tBreak = Ui("CommercialBreak", tCanvas);
		Label("CommercialBreakTitle", tBreak, "CommercialBreak.Title");
		CUICommercialBreak tBreakScreen = Add<CUICommercialBreak>(tBreak, "numberText", Label("CommercialBreakCountdown", tBreak, null));
		tBreak.SetActive(false);

		CInGameManager tManager = Add<CInGameManager>(tCanvas, "menus", menus.ToArray(),
			"uiRectTransforms", new[] { (RectTransform)tBar.transform, (RectTransform)tHudObjects[0].transform, (RectTransform)tHudObjects[1].transform, (RectTransform)tHudObjects[2].transform });

		Texture2D tAtlas = new Texture2D(256, 256);
		Sprite[] tTools = new Sprite[4];
		string[] tToolNames = { "Hammer", "PickAxe", "Shovel", "Axe" };
		for (int i = 0; i < 4; i++)
		{
			tTools[i] = Sprite.Create(tAtlas, new Rect(0, 0, 16, 16), new Vector2(0.5f, 0.5f));
			tTools[i].name = tToolNames[i];
		}

		Set(tController, "hudMenu", tHudMenu, "autosaveController", Add<CAutosaveController>(Go("Autosave")), "loadingScreen", tLoadingScreen,
			"menuManager", tManager, "playerManager", tPlayerManager, "bottomBar", tBottomBar, "inventory", tInventory, "world", tWorld,
			"handPicker", tPicker, "npcManager", tNpcs, "fpsTouchController", tTouch, "levelGenerator", tLevel, "dayController", tDay,
			"commercialBreakScreen", tBreakScreen, "firstPersonController", tWalker, "uItemPickedManager", tPickedManager,
			"spriteCache", Add<CSpriteCache>(Go("SpriteCache"), "atlas", tAtlas, "toolSprites", tTools));
	}
	#endregion
}
