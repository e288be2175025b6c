using System;
using System.Collections.Generic;
using System.Reflection;
using PrefabEvolution;
using SolvoTix;
using UnityEngine;
using Xunit;
using static SolvoTixScene;

/// <summary>
/// CSolvoTix's helpers and the root-level files: terrain editing, combo box fillers, PrefabEvolution.
/// </summary>
public class SolvoTixRootTests
{
	static GameObject Place(string pName, Vector3 pPosition, GameObject pParent = null)
	{
		GameObject g = new GameObject(pName);
		g.transform.position = pPosition;
		if (pParent != null)
			g.transform.SetParent(pParent.transform);
		return g;
	}

	[Fact]
	public void HelpersGiveHierarchyPathsComponentsFacingAndUnixTime()
	{
		Reset();
		GameObject world = null, player = null, hand = null;
		Transform ahead = null, behind = null, aside = null;
		CConfigEditor onPlayer = null;
		Load(() =>
		{
			world = Place("World", Vector3.zero);
			player = Place("Player", Vector3.zero, world);
			hand = Place("Hand", Vector3.zero, player);
			onPlayer = Add<CConfigEditor>(player);
			ahead = Place("Ahead", new Vector3(1, 5, 10)).transform;
			behind = Place("Behind", new Vector3(0, 0, -1)).transform;
			aside = Place("Aside", new Vector3(10, 0, 1)).transform;
		});
		Assert.Equal("/World/Player/Hand", hand.transform.GetFullPath());
		Assert.Equal("World", hand.transform.GetSuperParentPath());
		Assert.Same(world, hand.transform.GetSuperParentGameObject());

		Assert.Same(onPlayer, CSolvoTix.GetClosestComponent<CConfigEditor>(hand));
		Assert.Same(onPlayer, CSolvoTix.GetComponentInAllChildren<CConfigEditor>(world));
		Assert.Same(onPlayer, CSolvoTix.GetComponentInAllChildren<CConfigEditor>(player));
		Assert.True(CSolvoTix.TryGetObjectComponentInParent(hand, out CConfigEditor found));
		onPlayer.enabled = false;
		Assert.False(CSolvoTix.TryGetObjectComponent(player, out found));

		Assert.True(CSolvoTix.IsInFront(world.transform, ahead));
		Assert.False(CSolvoTix.IsInFront(world.transform, behind));
		Assert.True(CSolvoTix.IsInForwardCone(world.transform, ahead, 30));
		Assert.False(CSolvoTix.IsInForwardCone(world.transform, aside, 90));

		long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		Assert.InRange(CSolvoTix.GetUnixTime(), now - 1, now + 1);
	}

	[Fact]
	public void RayHitsOnAChunkReadAndSetBlocksOfItsWorld()
	{
		Reset();
		World world = null;
		Load(() =>
		{
			world = Place("World", Vector3.zero).AddComponent<World>();
			GameObject chunk = Place("Chunk", Vector3.zero);
			chunk.AddComponent<Chunk>().world = world;
			chunk.AddComponent<BoxCollider>().center = new Vector3(3, 0, 0);
			Place("Wall", new Vector3(0, 0, 5)).AddComponent<BoxCollider>();
		});
		Block wood = new BlockWood(), grass = new BlockGrass();
		world.SetBlock(3, 0, 0, wood);

		// The ray meets the block's front face at z -0.5: the block is (3,0,0), the adjacent one (3,0,-1).
		Assert.True(Physics.Raycast(new Vector3(3, 0, -5), Vector3.forward, out RaycastHit hit));
		Assert.Same(wood, EditTerrain.GetBlock(hit));
		Assert.True(EditTerrain.SetBlock(hit, grass, true));
		Assert.Same(grass, world.GetBlock(3, 0, -1));

		Assert.True(Physics.Raycast(Vector3.zero, Vector3.forward, out hit));
		Assert.Null(EditTerrain.GetBlock(hit));
		Assert.False(EditTerrain.SetBlock(hit, grass));
	}

	[Fact]
	public void ComboBoxesAreFilledOnStart()
	{
		Reset();
		StyledComboBox listed = null, tested = null;
		Load(() =>
		{
			listed = Add<StyledComboBox>("Listed");
			Add<ComboBoxItemList>(listed.gameObject, "List", new[] { "Easy", "Hard" });
			tested = Add<StyledComboBox>("Tested");
			Add<TestStyledComboBox>(tested.gameObject, "comboBox", tested);
		});
		Engine.Frame();
		FieldInfo items = Field(typeof(StyledComboBox), "items");
		Assert.Equal(new object[] { "Easy", "Hard" }, (List<object>)items.GetValue(listed));
		Assert.Null(listed.GetComponent<ComboBoxItemList>());
		Assert.Equal(11, ((List<object>)items.GetValue(tested)).Count);
	}

	[Fact]
	public void PrefabEvolutionSwitchesActivity()
	{
		Reset();
		GameObject target = null;
		Load(() => target = new GameObject("Target"));
		var wrapper = new GameObjectWrapper(target);
		wrapper.m_IsActive = false;
		Assert.False(target.activeSelf);
		Assert.False(Utils.IsBuildingPlayer);
	}
}
