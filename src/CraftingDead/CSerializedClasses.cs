/*
 * Plain containers that JsonUtility turns into the POI and world save files. CSerializedWorld
 * records, when it is constructed, the world's size and chunk list, the current game mode and the
 * day controller's clock.
 */
using System.Collections.Generic;

namespace CraftingDead
{
  [System.Serializable]
  public class CSerializedPoi : IJsonSerialized
  {
    /// <summary>
    /// One dictionary per block group, with keys that LoadPOI adds to a chunk position to get world
    /// positions.
    /// </summary>
    public List<Dictionary<CPosition3, SBlockInfo>> blocks;

    public CSerializedPoi(List<Dictionary<CPosition3, SBlockInfo>> pBlocks)
    {
      blocks = pBlocks;
    }
  }

  [System.Serializable]
  public class CSerializedWorld : IJsonSerialized
  {
    public List<CPosition3> chunks;
    public int worldSize;
    public CCraftingDead.EGameMode gameMode;
    public int version;
    public float seconds;
    public bool isDay;
    public int dayCount;


    public CSerializedWorld(CWorld pWorld, CDayController pDayController)
    {
      worldSize = pWorld.worldSize;
      chunks = pWorld.chunksList;
      // Fixed format number written with every world save.
      version = 1;

      gameMode = SolvoTix.MonoSingletonPersistent<CCraftingDead>.GetInstance().gameMode;
      seconds = pDayController.seconds;
      isDay = pDayController.isDay;
      dayCount = pDayController.dayCount;
    }
  }
}
