using System;
using UnityEngine;
using Xunit;

public class ChunkPartLoaderTests : TestScene
{
	// Meteor impacts take the zone's material when a chunk schedules them.
	static GameObject Impact()
	{
		GameObject impact = Prefab(typeof(Renderer), typeof(ZoneMaterial), typeof(MeteorImpact));
		impact.GetComponent<ZoneMaterial>().zoneMat = new Material[] { new Material(), new Material(), new Material() };
		impact.GetComponent<MeteorImpact>().zone = impact.GetComponent<ZoneMaterial>();
		impact.GetComponent<MeteorImpact>().particles = new Transform[0];
		return impact;
	}

	[Fact]
	public void InGameAndTriggersPlacePartsFromTheShippedLayouts()
	{
		GameObject pause = Make("pause", typeof(ActivatePauseTest));
		Make("level", typeof(storeLevel));
		Make("dynAch", typeof(DynamicAchievements)).GetComponent<DynamicAchievements>().enabled = false;
		GameObject player = Make("Player", typeof(StatsTest), typeof(SphereCollider));
		player.GetComponent<StatsTest>().enabled = false;
		player.transform.position = new Vector3(0, 0, -53000);
		GameObject trigger = new GameObject("trigger", typeof(SphereCollider), typeof(TriggerLoadChunk));
		trigger.transform.parent = pause.transform;
		trigger.collider.isTrigger = true;
		trigger.transform.position = new Vector3(0, 0, -52000);

		ChunkPartLoader loader = Make("chunk", typeof(ChunkPartLoader)).GetComponent<ChunkPartLoader>();
		loader.fillerName = "fill";
		loader.puzName = "puz";
		loader.caveName = "cave";
		loader.chunksNumber = new int[] { 2, 2, 2 };
		loader.zoneNumber = 3;
		loader.objs = new GameObject[8];
		for (int i = 0; i < 8; i++) loader.objs[i] = Prefab(typeof(hitObject));
		loader.objsMaxes = new int[] { 20, 6, 6, 6, 6, 6, 6, 6 };
		loader.objsCounts = new int[8];
		loader.ground = new GameObject[] { Prefab(), Prefab(), Prefab(), Prefab() };
		loader.z1Deco = new Transform[8];
		for (int i = 0; i < 8; i++) loader.z1Deco[i] = new GameObject("deco").transform;
		loader.mets = new ChunkMeteor[15];
		loader.met = Prefab(typeof(ChunkMeteor));
		loader.metTail = Prefab(typeof(MeteorTail));
		loader.metShadow = Prefab(typeof(Renderer), typeof(MeteorShadow));
		loader.metImpact = Impact();
		loader.ast = Prefab(typeof(RndAst), typeof(Renderer), typeof(ShockWave), typeof(ShockWaveAnimation));
		RndAst ast = loader.ast.GetComponent<RndAst>();
		ast.shockwave = loader.ast.GetComponent<ShockWave>();
		ast.shockwave.fake = true;
		ast.wave = loader.ast.GetComponent<ShockWaveAnimation>();
		ast.wave.images = new Texture[] { new Texture2D(1, 1) };
		loader.astTail = Prefab(typeof(MeteorTail));
		loader.astShadow = Prefab(typeof(AstShadow));
		loader.astShadow.GetComponent<AstShadow>().targets = new Transform[0];
		loader.astImpact = Impact();
		loader.power = Prefab();
		loader.shower = new GameObject("shower", typeof(MeteorControl)).GetComponent<MeteorControl>();
		loader.shower.roidTails = new MeteorTail[0];

		// The pools are built on the first frame and start on the second.
		Scene.Frame(0.02f);
		Scene.Frame(0.02f);
		pause.SendMessage("EnterGame");

		// InGame places chunk 1's four parts from z -53000, then part 0 of chunk 0 (the chunk
		// always differs from the last) at -51000; lastType tells which layout it took. Two
		// objects of each zone-0 layout's part 0 (fill, puz, cave): pool, x, y, z.
		int[] expected = new int[][] {
			new int[] { 2, 50, 0, 250, 0, 50, 40, 430 },
			new int[] { 1, -60, 0, 250, 0, 60, 35, 450 },
			new int[] { 1, -30, 0, 400, 0, 0, 30, 300 } }[loader.lastType];
		for (int i = 0; i < expected.Length; i += 4)
		{
			var at = new Vector3(expected[i + 1], expected[i + 2], expected[i + 3] - 51000);
			Assert.Contains(loader.objsClones[expected[i]], o => o.transform.position == at);
		}
		Assert.Equal(-50500, loader.dist);

		// The runner meets a load trigger: one more part, 500 further on.
		player.transform.position = trigger.transform.position;
		Scene.Frame(0.02f);
		Assert.Equal(-50000, loader.dist);
		Assert.Empty(Debug.exceptions);
	}
}
