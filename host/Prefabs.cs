// The engine's part: the game's prefabs, built in code.
using CraftingDead;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	#region Prefabs
	static GameObject chunkPrefab, loadButtonPrefab, inventoryItemPrefab;
	static GameObject[] npcPrefabs;

	/// <summary>
	/// Builds the prefabs; those the game loads by path are registered under it.
	/// </summary>
	static void RegisterPrefabs()
	{
		chunkPrefab = Engine.CreatePrefab("Chunk", pGo =>
		{
			pGo.layer = LayerMask.NameToLayer("Buildable Object");
			pGo.AddComponent<MeshFilter>();
			pGo.AddComponent<MeshRenderer>();
			pGo.AddComponent<MeshCollider>();
			pGo.AddComponent<CChunk>();
		});

		// One per ENpcType, in its order.
		npcPrefabs = new[]
		{
			Engine.CreatePrefab("Zombie", pGo => Npc<CZombie>(pGo, ENpcType.Zombie, 10, 0.03f,
				"damageMin", 5, "damageMax", 11, "damageSpeed", 1.5f, "damageDelay", 0.5f, "visibilityRange", 32)),
			Engine.CreatePrefab("Animal", pGo => Npc<CAnimal>(pGo, ENpcType.Animal, 5, 0.02f))
		};

		loadButtonPrefab = Engine.CreatePrefab("LoadGameButton", pGo =>
		{
			CUILoadGameButton tButton = Add<CUILoadGameButton>(pGo, "worldNameText", pGo.AddComponent<Text>());
			pGo.AddComponent<Button>().onClick.AddListener(tButton.ButtonClick);
			pGo.AddComponent<CButtonSound>();
		});

		// The item shows its count as its own text.
		inventoryItemPrefab = Engine.CreatePrefab("InventoryItem", pGo =>
		{
			CInventoryItemComponent tItem = Add<CInventoryItemComponent>(pGo, "frameImage", Add<Image>(Ui("Frame", pGo)),
				"itemImage", Add<Image>(Ui("Icon", pGo)), "itemAmountText", pGo.AddComponent<Text>());
			pGo.AddComponent<Button>().onClick.AddListener(tItem.Select);
			pGo.AddComponent<CButtonSound>();
		});

		foreach (string tTool in new[] { "Hammer", "PickAxe", "Shovel", "Axe" })
			Engine.RegisterPrefab("Prefabs/" + tTool, Engine.CreatePrefab(tTool, pGo =>
			{
				pGo.AddComponent<MeshFilter>();
				pGo.AddComponent<MeshRenderer>();
			}));

		Engine.RegisterPrefab("#SolvoTix.CSoundController", Engine.CreatePrefab("CSoundController", pGo =>
		{
			pGo.AddComponent<CSoundController>();
			pGo.AddComponent<CConfigSoundExample>();
		}));
	}

	/// <summary>
	/// An NPC standing on its feet: a 0.6 x 2 x 0.6 box body that falls, an animator and a skinned mesh.
	/// </summary>
	static void Npc<T>(GameObject pGo, ENpcType pType, int pHealth, float pSpeed, params object[] pFields) where T : CNpcBase
	{
		pGo.layer = LayerMask.NameToLayer("NPC");
		BoxCollider tCollider = pGo.AddComponent<BoxCollider>();
		tCollider.center = new Vector3(0, 1, 0);
		tCollider.size = new Vector3(0.6f, 2, 0.6f);
		Rigidbody tBody = pGo.AddComponent<Rigidbody>();
		tBody.constraints = RigidbodyConstraints.FreezeRotation;
		Set(Add<T>(pGo, "maxHealth", pHealth, "baseSpeed", pSpeed, "jumpSpeed", 0.1f, "npcType", pType, "rigidbody", tBody, "collider", tCollider,
			"animator", pGo.AddComponent<Animator>(), "meshRenderer", Go("Body", pGo).AddComponent<SkinnedMeshRenderer>()), pFields);
	}
	#endregion
}
