using System;
using System.Linq;
using CraftingDead;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Jobs 7 and 8: zombies and animals, and the player's death. Over rough ground NPCs can take long to
/// reach the player, so the tests put NPCs on the levelled square around it through the NPC manager's
/// own spawn call.
/// </summary>
public class JobNpcTests
{
	[Fact]
	public void NpcsSpawnByTimerZombiesStrikeAndDieOfHitsAnimalsWanderAndTurnAway()
	{
		CInGameController tGame = InProcess.Level(true);
		// The spawn timer (and the night) bring new NPCs.
		CNpcBase[] tStart = Object.FindObjectsOfType<CNpcBase>();
		bool tNew = false;
		for (int i = 0; i < 150 && !tNew; i++)
			tNew = InProcess.Do("wait 1") == "" && Object.FindObjectsOfType<CNpcBase>().Except(tStart).Any();
		Assert.True(tNew);
		Assert.True(tGame.playerManager.alive);

		// An animal walks on its own, and turns away from whoever hits it.
		CNpcBase tAnimal = Spawn(tGame, ENpcType.Animal, CNpcBase.EMovingState.Moving, new Vector3(0, 0, 1.5f));
		Vector3 tFrom = tAnimal.transform.position;
		InProcess.Do("wait 0.1");
		Assert.NotEqual(tFrom, tAnimal.transform.position);
		Hit(tAnimal.transform);
		Assert.True(tAnimal.damageHandler.health < tAnimal.damageHandler.maxHealth);
		// Once the knock back is over.
		InProcess.Do("wait 0.5");
		Assert.True(Vector3.Dot(tAnimal.transform.forward, tAnimal.transform.position - Camera.main.transform.position) > 0);

		// A zombie chases and strikes half a second into its first swing: 5 to 10, all of it with no armor.
		CNpcBase tZombie = Spawn(tGame, ENpcType.Zombie, CNpcBase.EMovingState.Standing, new Vector3(-3, 0, -3));
		int tHealth = tGame.playerManager.damageHandler.health;
		for (int i = 0; i < 300 && tZombie.movingState != CNpcBase.EMovingState.Attacking; i++)
			Assert.Equal("", InProcess.Do("wait 0.1"));
		InProcess.Do("wait 0.6");
		Assert.InRange(tHealth - tGame.playerManager.damageHandler.health, 5, 10);
		// Each hit knocks it back, until it dies and goes.
		for (int i = 0; i < 60 && tZombie.damageHandler.alive; i++)
		{
			int tBefore = tZombie.damageHandler.health;
			float tDistance = Hit(tZombie.transform);
			if (tZombie.damageHandler.health < tBefore && tZombie.damageHandler.alive)
				Assert.True(Flat(tZombie.transform) > tDistance);
		}
		Assert.True(tZombie.damageHandler.dead);
		InProcess.Do("wait 2");
		Assert.True(tZombie == null);
	}

	[Fact]
	public void AtZeroHealthTheDeathMenuOffersRespawnLoadAndTheMainMenu()
	{
		CInGameController tGame = InProcess.Level(true);
		// A piece picked up, as mining gives it.
		tGame.playerManager.AddPiece(EBlockType.Stones);
		Assert.Contains("Health: 0\n", Die(tGame));
		string tLoad = InProcess.Do("click ButtonLoadGame", "show");
		Assert.Contains("menu: LoadGameDeathMenu", tLoad);
		Assert.Contains("ButtonLoadWorld_Default World: Default World", tLoad);
		Assert.Contains("menu: DeathMenu", InProcess.Do("click ButtonBack", "show"));
		string tRespawn = InProcess.Do("click ButtonRespawn", "show");
		Assert.Contains("menu: InGameMenu", tRespawn);
		Assert.Contains("Health: 100\n", tRespawn);
		Assert.Contains("Slot0: \n", tRespawn);
		Assert.Empty(tGame.inventory.itemsAll);
		Assert.Contains("menu: DeathMenu", Die(tGame));
		Assert.Contains("menu: (none)\nTitle: Crafting Dead", InProcess.Do("click ButtonMainMenu", "show"));
	}

	/// <summary>
	/// An NPC on the levelled ground at pAt from the player (who stands at the world's centre).
	/// </summary>
	private static CNpcBase Spawn(CInGameController pGame, ENpcType pType, CNpcBase.EMovingState pState, Vector3 pAt)
	{
		Vector3 tAt = pAt + new Vector3(0, InProcess.ground + 1, 0);
		pGame.npcManager.GenerateNPC(pType, tAt, Quaternion.identity, pState);
		return Array.Find(Object.FindObjectsOfType<CNpcBase>(), pNpc => pNpc.transform.position == tAt);
	}

	/// <summary>
	/// Turns the view onto the middle of pTarget and taps; returns its distance along the ground right after the tap.
	/// </summary>
	private static float Hit(Transform pTarget)
	{
		Transform tCamera = Camera.main.transform;
		Vector3 tWay = pTarget.position + Vector3.up - tCamera.position;
		InProcess.Do(FormattableString.Invariant($"drag {Turn(Math.Atan2(tWay.x, tWay.z), tCamera.eulerAngles.y)} {-Turn(Math.Atan2(-tWay.y, new Vector2(tWay.x, tWay.z).magnitude), tCamera.eulerAngles.x)}"),
			"touch 640 360");
		float tDistance = Flat(pTarget);
		InProcess.Do("wait 0.2");
		return tDistance;
	}

	/// <summary>
	/// Distance from the player along the ground.
	/// </summary>
	private static float Flat(Transform pTarget)
	{
		Vector3 tWay = pTarget.position - Camera.main.transform.position;
		return new Vector2(tWay.x, tWay.z).magnitude;
	}

	/// <summary>
	/// Pixels to drag to turn from pFrom degrees to pTo radians.
	/// </summary>
	private static double Turn(double pTo, float pFrom)
	{
		return ((pTo * 180 / Math.PI - pFrom + 540) % 360 - 180) * 10;
	}

	/// <summary>
	/// Three zombies come up to the player; returns what `show` prints once the death menu opens.
	/// </summary>
	private static string Die(CInGameController pGame)
	{
		for (int i = 0; i < 3; i++)
			Spawn(pGame, ENpcType.Zombie, CNpcBase.EMovingState.Standing, new Vector3(i - 1, 0, 3));
		string tShow = "";
		for (int i = 0; i < 120 && !tShow.Contains("menu: DeathMenu"); i++)
			tShow = InProcess.Do("wait 1", "show");
		return tShow;
	}
}
