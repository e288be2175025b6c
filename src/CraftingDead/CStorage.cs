/*
 * Reads and writes a world's save folder under the persistent data path. It keeps one JSON file
 * each for the world header, the player, the NPCs, every chunk and a POI, plus an empty "ok"
 * marker file. Writes go to a one-worker CThreadPool unless the debug config turns async saving
 * off. LoadGame is a coroutine: it loads the world header and every chunk first, yielding
 * progress, and only then loads the player and NPCs. Chunks with no file are collected in
 * failedChunks, which LoadWorld resets on each call.
 */
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Threading;

using UnityEngine;

using SolvoTix;

namespace CraftingDead
{
  public class CStorage
  {
    /// <summary>
    /// Chunk positions whose file was missing during the last LoadWorld; LoadWorld creates this
    /// list, so it must run before LoadChunk is called directly.
    /// </summary>
    public List<CPosition3> failedChunks{ get; private set; }

    /// <summary>
    /// Payload for the write callback, passed through the thread pool's object argument and unboxed
    /// there.
    /// </summary>
    private struct JsonSaveArgs
    {
      public string data;
      public string fileName;
    }

    /// <summary>
    /// Creates or overwrites the file and writes the text; it uses only System.IO, so it can run on
    /// the worker thread as well as inline.
    /// </summary>
    private readonly WaitCallback jsonSaveCallback = (args) =>
    {
      JsonSaveArgs vArgs = (JsonSaveArgs)args;

      using (StreamWriter vStreamWriter = File.CreateText(vArgs.fileName))
      {
        vStreamWriter.Write(vArgs.data);
      }
    };

    /// <summary>
    /// Single worker that all of this instance's queued writes go through.
    /// </summary>
    private readonly CThreadPool threadPool = new CThreadPool(1);


    public CStorage()
    {
    }


    /// <summary>
    /// Root of all saves; each world is a subfolder named after the world.
    /// </summary>
    public static string saveFolderName{ get { return Application.persistentDataPath + "/Saves"; } }


    public List<string> GetSavedWorlds()
    {
      List<string> vSavedWorlds = new List<string>();

			if(Directory.Exists(saveFolderName) == true)
      {   
        string[] vDirectories = Directory.GetDirectories(saveFolderName);

        foreach(var vDir in vDirectories)
        {
          // A folder without the "ok" marker is deleted with everything in it, so only worlds that
          // reached OnWorldGenerated are listed.
          if(File.Exists(vDir + "/ok") == true)
          {
            vSavedWorlds.Add(new DirectoryInfo(vDir).Name);
          }
          else
          {
            //not a valid save?
            Directory.Delete(vDir, true);
          }          
        }
      }

      return vSavedWorlds;
    }


    /// <summary>
    /// Builds "&lt;saves&gt;/&lt;name&gt;/" and creates the folder when it is absent, so loading an
    /// unknown world also leaves an empty folder behind.
    /// </summary>
    private string GetWorldFolderName(string pWorldName)
    {
      string vWorldFolder = saveFolderName + "/" + pWorldName + "/";

      if(Directory.Exists(vWorldFolder) == false)
      {
        Directory.CreateDirectory(vWorldFolder);
      }
      return vWorldFolder;
    }


    /// <summary>
    /// For chunk (1,-2,3) this gives "chunk_1,-2,3", with no extension.
    /// </summary>
    private string GetChunkFileName(CPosition3 pChunkLocation)
    {
      return "chunk_" + pChunkLocation.x + "," + pChunkLocation.y + "," + pChunkLocation.z;
    }


    /// <summary>
    /// Writes the world header, then the player, then the NPCs; chunk files are written only
    /// through SaveChunk.
    /// </summary>
    public void SaveGame()
    {
      CWorld vWorld = CInGameController.GetInstance().world;
      SaveWorld(vWorld);      
      SavePlayer(vWorld.worldName);
      SaveNPCs(vWorld.worldName);
    }


    public void SaveWorld(CWorld pWorld)
    {
      CSerializedWorld vData = new CSerializedWorld(pWorld, CInGameController.GetInstance().dayController);
      string vSavePath = GetWorldFolderName(pWorld.worldName) + "world";

      SaveJsonData(vSavePath, vData);
    }


   	/// <summary>
   	/// Passes on each progress value from LoadWorld, so the player and NPCs load only after all
   	/// chunks are placed.
   	/// </summary>
   	public IEnumerator LoadGame(string pWorldName)
	{
    IEnumerator vEnumerator = LoadWorld(pWorldName);
    while(vEnumerator.MoveNext())
    {
      yield return vEnumerator.Current;
    }

    LoadPlayer(pWorldName);
    LoadNPCs(pWorldName);
  }


  public void OnWorldGenerated(string pWorldName)
  {
		// The empty marker that GetSavedWorlds requires. On the async path, writing string.Empty
		// through the shared callback produces the same empty file on the worker thread.
		string vSavePath = GetWorldFolderName(pWorldName) + "ok";
    
		if(AutoSerializedAsset<CConfigDebug>.Instance.noAsyncSaving)
		{
			File.Create(vSavePath).Close();
		}
		else
		{
			JsonSaveArgs vSaveArgs = new JsonSaveArgs()
			{
				data = string.Empty,
				fileName = vSavePath
			};

			threadPool.QueueTask(jsonSaveCallback, vSaveArgs);
		}
    
  }


  public IEnumerator LoadWorld (string pWorldName)
  {
    string vSaveFile = GetWorldFolderName(pWorldName) + "world";

    // A missing header ends the coroutine before any game state is touched.
    if(File.Exists(vSaveFile) == false)
    {
      yield break;
    }
      
    CSerializedWorld vSave = LoadJsonData<CSerializedWorld>(vSaveFile);

    CInGameController vGameController = CInGameController.GetInstance();
    // The game mode is applied before the world fields and the day controller are filled in.
    vGameController.OnGameLoaded(vSave.gameMode);

    CWorld vWorld = vGameController.world;
    vWorld.worldName = pWorldName;
    vWorld.worldSize = vSave.worldSize;    

    CDayController vDayController = vGameController.dayController;
    vDayController.Init(vSave.seconds, vSave.isDay, vSave.dayCount);

    int count = vSave.chunks.Count;
    // Scales progress to 0..100. With 201 chunks yieldEvery is 2, so i=200 yields 100. With 0 or 1
    // chunk the Max keeps it at 0.01, which avoids dividing by zero.
    float yieldEvery = Mathf.Max(count - 1, 1) / 100f;

    // Reset on every load, so failures from an earlier world do not carry over.
    failedChunks = new List<CPosition3>();

    for(int i=0;i<count;i++)
    {
      LoadChunk(vWorld, vSave.chunks[i]);
      yield return i / yieldEvery;
    }    
  }


  public void SavePlayer(string pWorldName)
  {
    CSerializedPlayer vData = CInGameController.GetInstance().playerManager.Save();
    string vSavePath = GetWorldFolderName(pWorldName) + "player";

    SaveJsonData(vSavePath, vData);
  }


  public void LoadPlayer(string pWorldName)
  {
    string vSaveFile = GetWorldFolderName(pWorldName) + "player";

    // With no player file, the player manager is left as it is.
    if(File.Exists(vSaveFile) == false)
    {
      return;
    }

    CSerializedPlayer vSave = LoadJsonData<CSerializedPlayer>(vSaveFile);

    CInGameController.GetInstance().playerManager.Load(vSave);
  }


  public void SaveNPCs(string pWorldName)
  {
    CSerializedNPCList vData = CInGameController.GetInstance().npcManager.Save();
    string vSavePath = GetWorldFolderName(pWorldName) + "NPC";

    SaveJsonData(vSavePath, vData);
  }


  public void LoadNPCs(string pWorldName)
  {
    string vSaveFile = GetWorldFolderName(pWorldName) + "NPC";

    // With no NPC file, the NPC manager is left as it is.
    if(File.Exists(vSaveFile) == false)
    {
      return;
    }

    CSerializedNPCList vSave = LoadJsonData<CSerializedNPCList>(vSaveFile);

    CInGameController.GetInstance().npcManager.Load(vSave);
  }


  public void SaveChunk(CPosition3 pPosition, CSerializedChunk pData, string pWorldName)
  {
    string vSavePath = GetWorldFolderName(pWorldName) + GetChunkFileName(pPosition);

    SaveJsonData(vSavePath, pData);
  }


  /// <summary>
  /// A missing chunk file is added to failedChunks for regeneration. Stored keys are relative to
  /// the chunk, and k and v are read as parallel arrays of k's length.
  /// </summary>
  public void LoadChunk(CWorld pWorld, CPosition3 pChunkPosition)
  {
    string vSaveFile = GetWorldFolderName(pWorld.worldName) + GetChunkFileName(pChunkPosition);

    if(File.Exists(vSaveFile) == false)
    {
      failedChunks.Add(pChunkPosition);
      return;
    }

    CSerializedChunk vLoadChunk = LoadJsonData<CSerializedChunk>(vSaveFile);

    int vCount = vLoadChunk.k.Length;

    for(int i=0;i<vCount;i++)
    {
      // Each key becomes a world position by adding the chunk position; for example, key (1,2,3)
      // in chunk (16,0,32) gives (17,2,35).
      pWorld.CreateBlock(vLoadChunk.v[i].t, vLoadChunk.k[i] + pChunkPosition, false, false, false, vLoadChunk.v[i].f);
    }

    CChunk vChunk = pWorld.GetChunk(pChunkPosition);
    // Skipped when no chunk exists at that position; otherwise the chunk's pending disk save is
    // cancelled after its blocks are placed.
    if(vChunk != null)
    {
      vChunk.CancelSaveToDisk();
    }    
  }


  public void SavePOI(CSerializedPoi pData, string pWorldName)
  {
    // Fixed file name, so each save replaces the world's single POI file.
    string vSavePath = GetWorldFolderName(pWorldName) + "POI01.poi";

    SaveJsonData(vSavePath, pData);
  }


  public void LoadPOI(CWorld pWorld, CPosition3 pChunkPosition)
  {
    string vSaveFile = GetWorldFolderName(pWorld.worldName) + "POI01.poi";

    if(File.Exists(vSaveFile) == false)
    {
      return;
    }

    CSerializedPoi vLoadPoi = LoadJsonData<CSerializedPoi>(vSaveFile);

    var vBlockDicts = vLoadPoi.blocks;
    foreach(var vBlockDict in vBlockDicts)
    {
      foreach(var vPosBlock in vBlockDict)
      {
        // Every block from every dictionary is offset by the same chunk position.
        pWorld.CreateBlock(vPosBlock.Value.t, vPosBlock.Key + pChunkPosition, false, false, false, vPosBlock.Value.f);
      }
    }
  }


  /// <summary>
  /// Reads and parses on the calling thread; File.OpenText throws if the file disappears between
  /// the caller's Exists check and this call.
  /// </summary>
  private T LoadJsonData<T>(string pSaveFile)
  {
    using (StreamReader streamReader = File.OpenText(pSaveFile))
    {
      string vData = streamReader.ReadToEnd();

      return JsonUtility.FromJson<T>(vData);
    }    
  }


  private void SaveJsonData(string pSaveFile, IJsonSerialized pClass)
  {
    // Serialization runs here on the caller's thread, so changes made to pClass after this call do
    // not reach the written text.
    string vData = JsonUtility.ToJson(pClass);

    JsonSaveArgs vSaveArgs = new JsonSaveArgs()
    {
      data = vData,
      fileName = pSaveFile
    };

		// The debug flag forces the write to happen immediately on the calling thread.
		if(AutoSerializedAsset<CConfigDebug>.Instance.noAsyncSaving)
		{
			jsonSaveCallback(vSaveArgs);
		}
		else
		{    
    	threadPool.QueueTask(jsonSaveCallback, vSaveArgs);    
  	}
  }
  }
}
