using System.IO;
using System.Linq;
using CraftingDead;
using SolvoTix;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Jobs 14 and 15: looking and walking, and the editor's POI. The editor is reached by public calls
/// (no button leads to it); its flat ground makes the walk exact.
/// </summary>
public class JobEditorTests
{
	[Fact]
	public void DragTurnsTheViewPitchHeldWithin90AndWalkMovesThePlayerOverTheGround()
	{
		Editor("Walk");
		// Straight down onto the centre cube, however far the drag goes.
		Assert.Equal("look: EditorCenterCube 0 0 0\n", InProcess.Do("drag 0 -2000", "look"));
		// Half way back up looks ahead (+z), not behind.
		Assert.Matches("^look: Chunk 0 0 [1-9]\n$", InProcess.Do("drag 0 450", "look"));
		// A quarter turn right, then two metres ahead.
		Assert.Equal("look: Chunk 2 0 0\n", InProcess.Do("drag 900 0", "drag 0 -900", "walk 0 1 0.4", "look"));
	}

	[Fact]
	public void EditorWorldIsFlatWithItsCentreCubeAndNoNpcsAndItsPoiIsStampedIntoANewWorldOfThatName()
	{
		Editor("Poi");
		CWorld tWorld = CInGameController.Instance.world;
		Assert.Equal(new[] { 1, 1, 1 }, new[] { tWorld.GetHeight(-8, -8), tWorld.GetHeight(0, 0), tWorld.GetHeight(8, 5) });
		Assert.Empty(Object.FindObjectsOfType<CNpcBase>());
		// A red brick set on the ground ahead, then the POI saved.
		InProcess.Do("click Slot6", "drag 0 -2000", "drag 0 450", "touch 640 360", "wait 0.1");
		Assert.Equal(EBlockType.RedBrick, tWorld.GetBlock(0, 1, 2).type);
		CInGameController.Instance.savePOI = true;
		string tPoi = Path.Combine(CStorage.saveFolderName, "Poi", "POI01.poi");
		for (int i = 0; i < 100 && !File.Exists(tPoi); i++)
			System.Threading.Thread.Sleep(20);

		// Each column of chunks gets it at its centre: (4, 0, 4) for the last of a 17 x 17 world.
		MonoSingletonPersistent<CCraftingDead>.Instance.SetNewGame(CCraftingDead.EGameMode.CreativeMode, "Poi", 17);
		MonoSingletonPersistent<CCraftingDead>.Instance.LoadGameScene();
		InProcess.Do("wait 1");
		tWorld = CInGameController.Instance.world;
		Assert.Contains(EBlockType.RedBrick, new[] { tWorld.GetBlock(-4, 1, -2), tWorld.GetBlock(-4, 1, 6), tWorld.GetBlock(4, 1, -2), tWorld.GetBlock(4, 1, 6) }.Select(pBlock => pBlock.type));
	}

	/// <summary>
	/// A new 17 x 17 editor world of that name, from the main menu.
	/// </summary>
	private static void Editor(string pName)
	{
		InProcess.Start();
		MonoSingletonPersistent<CCraftingDead>.Instance.SetNewGame(CCraftingDead.EGameMode.EditorMode, pName, 17);
		MonoSingletonPersistent<CCraftingDead>.Instance.LoadGameScene();
		InProcess.Do("wait 1");
	}
}
