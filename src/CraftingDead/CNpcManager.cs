/*
 * Spawns, tracks and saves NPCs. npcList holds every NPC instantiated here until OnNpcDied removes
 * it, and both the starting count and the cap scale with world size. After OnWorldGenerated, a
 * coroutine spawns one NPC per interval, waiting while the game is paused, and the interval grows
 * as the population nears the cap. IgnorePlayer turns off zombie aggression for a time, and Save
 * and Load convert NPCs to and from serialized records. Spawning is skipped in creative or editor
 * mode, or when the debug config disables enemies.
 */
namespace CraftingDead {

using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SolvoTix;


public class CNpcManager : CMonoBehaviour {
	
	[Tooltip("Generovat nove NPC po")]
	[SerializeField] private float spawningTimer;

	[Tooltip("Prefaby NPC postav")]
	[SerializeField] private GameObject[] npcPrefabs;

	[Tooltip("Bloky, na ktorych NPC nepojdu generovat")]
	[SerializeField] private EBlockType[] forbiddenSpawningBlocks;

	
	
	private Coroutine loopCoroutine;

	private CInGameController inGameController;
	private CWorld world;

	/// <summary>
	/// Values of ENpcType, cast to int to index npcPrefabs, so the prefab array order must match
	/// the enum values.
	/// </summary>
	private Array npcTypes;
	private IList<CNpcBase> npcList = new List<CNpcBase>();

	#region LIFETIME

	private void Awake() {
		inGameController = MonoSingleton<CInGameController>.Instance;
		world = inGameController.world;
		npcTypes = Enum.GetValues(typeof(ENpcType));
    }

	private void OnDestroy() {
		if (loopCoroutine != null) StopCoroutine(loopCoroutine);
	}

    #endregion

    private const int refSize = 128;

    /// <summary>
    /// Example: worldSize 129 gives rate 128, so 8 starting NPCs and a cap of 16; worldSize 257
    /// gives 16 and 32.
    /// </summary>
    private int startingNPCCount {
		get {
            float rate = (MonoSingleton<CInGameController>.GetInstance().world.worldSize - 1);
            return (int)(8 * (rate / refSize));
        }
	}

	private int maxNPCCount {
		get{
            float rate = (MonoSingleton<CInGameController>.GetInstance().world.worldSize - 1);
            return (int)(16 * (rate / refSize));
        }
	}

	private bool cannotSpawnNPCs {
		get {
            return AutoSerializedAsset<CConfigDebug>.GetInstance().noGenerateEnemies
			       || MonoSingleton<CInGameController>.GetInstance().gameMode == CCraftingDead.EGameMode.CreativeMode
			       || MonoSingleton<CInGameController>.GetInstance().gameMode == CCraftingDead.EGameMode.EditorMode;
		}
	}

	#region GENERATE_AND_SPAWN

	public void OnWorldGenerated() {
		if (cannotSpawnNPCs) return;
		loopCoroutine = StartCoroutine(SpawningLoop());
	}

	/// <summary>
	/// Only CZombie instances change, and NPCs spawned afterwards keep their own default. Each call
	/// starts its own timer, so an earlier timer can re-enable attacks before a later one expires.
	/// </summary>
	public void IgnorePlayer(float pDuration) {
		if (npcList.Count == 0) return;
		foreach (var npc in npcList) {
		    var zombie = npc as CZombie;
		    if (zombie != null) zombie.attackAtPlayer = false;
        }

		StartCoroutine(StopIgnoringPlayerAfter(pDuration));
	}

	private IEnumerator StopIgnoringPlayerAfter(float pDuration) {
		yield return new WaitForSeconds(pDuration);
		StopIgnoringPlayer();
	}

	public void StopIgnoringPlayer() {
		foreach (var npc in npcList) {
            var zombie = npc as CZombie;
            if (zombie != null) zombie.attackAtPlayer = true;
		}
	}

	private IEnumerator SpawningLoop() {
		var timer = spawningTimer;
		var q = startingNPCCount;
		// Example: spawningTimer 10, q 8, cap 16 gives max 12.8. The interval is 10 s with no NPCs
		// and about 70 s with 12, since 8^(12/12.8) ≈ 7.
		var max = maxNPCCount * 0.8f;

		while (true) {
			yield return new WaitForSeconds(timer);

            while (inGameController.paused) yield return null;

            GenerateNPC();

			timer = spawningTimer*Mathf.Pow(q, npcList.Count/max);
		}
	}

	public void GenerateStartingNPCs() {
		GenerateNPCs(startingNPCCount);
	}

	public void GenerateNPCs(int pCount = int.MaxValue) {
		if (cannotSpawnNPCs) return;

		// The default count is capped at maxNPCCount. Attempts on forbidden blocks do not spawn
		// and are not retried, so fewer NPCs may appear.
		var count = Mathf.Min(pCount, maxNPCCount);
		for (var i = 0; i < count; i++) {
			GenerateNPC();
		}
	}

	public void GenerateNPC() {
		if (cannotSpawnNPCs || npcList.Count >= maxNPCCount) return;

		var position = world.randomExistingPosition;

		var fp = position.ToVector3();
		// The NPC is placed at surface height, and the block just below that point is checked.
		fp.y = world.GetHeight(position);

		var block = world.GetBlock((int)fp.x, (int)fp.y - 1, (int)fp.z);
        if (block != null && Array.IndexOf(forbiddenSpawningBlocks, block.type) > -1) return;

		var type = (ENpcType) npcTypes.RandomValue();
		var rotation = Quaternion.AngleAxis(UnityEngine.Random.Range(0, 360), Vector3.up);
		GenerateNPC(type, fp, rotation);
	}

	public void GenerateNPC(ENpcType pNpcType, 
                          Vector3 pPosition, Quaternion pRotation,
                          CNpcBase.EMovingState pMovingState = CNpcBase.EMovingState.Standing,
                          CDamageHandler pDamageHandler = null) {
		// The cap is checked again here, so Load and direct calls also respect it.
		if (cannotSpawnNPCs || npcList.Count >= maxNPCCount) return;
		
		var npcPrefab = npcPrefabs[(int) pNpcType];
		var npc = (GameObject) Instantiate(npcPrefab, pPosition, pRotation);
		// The NPC is parented under this manager while keeping its world position, and named after
		// the prefab.
		npc.transform.SetParent(transform, true);
		npc.name = npcPrefab.name;

		var npcComponent = npc.GetComponent<CNpcBase>();
		npcComponent.Spawn(pMovingState, pDamageHandler);
		npcList.Add(npcComponent);
    }

	public void OnNpcDied(CNpcBase npc) {
		npcList.Remove(npc);
	}

	#endregion

	#region RESPONSE MANAGMENT

	public void OnDayStart() { }

	public void OnNightStart() {
		// Each night start adds up to 8 NPCs, still limited by the cap.
		GenerateNPCs(8);
	}

	public void OnPause(bool pValue) {
		foreach (var npc in npcList) npc.Pause(pValue);
	}

	#endregion

	/// <summary>
	/// Each record spawns with its saved state and a new damage handler from its health and armor;
	/// records beyond the cap are dropped.
	/// </summary>
	public void Load(CSerializedNPCList pNpcData) {
		foreach (var data in pNpcData.npcs) {
			GenerateNPC(data.type, data.position, data.rotation, data.state,
                        new CDamageHandler(data.health, data.armor, EDamageType.DamageEnemy));
		}
	}

	public CSerializedNPCList Save() {
		var npcs = new List<CSerializedNPC>();

		foreach (var npc in npcList) {
			// Dead NPCs and NPCs in state None are not saved.
			if (npc.movingState == CNpcBase.EMovingState.Dead || npc.movingState == CNpcBase.EMovingState.None) continue;

			npcs.Add(new CSerializedNPC {
				type = npc.type, 
				position = npc.transform.position, 
				rotation = npc.transform.rotation,
				state = npc.movingState,
				health = npc.damageHandler.health, armor = npc.damageHandler.armor
			});
		}

		return new CSerializedNPCList(npcs);
	}
}

}
