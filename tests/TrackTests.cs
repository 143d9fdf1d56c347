/*
 * Drives the track loaders through a simulated scene and checks where ground, pieces, meteors and
 * the power-up land relative to the runner. TrackScene tests take the prepared loader from Loader,
 * step one frame, start a run with Play and then advance with Scene.Run. EarlierScene tests wire
 * ReadTest, spawnOrderedChunks and spawnObject by hand and move the runner's transform directly.
 * Each test in the first two classes ends with NoExceptions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrackTests : TrackScene
{
	[Fact]
	public void TrackStreamsAheadOfTheRunnerWithMeteorsAndAPowerUpIntoTheDesert()
	{
		ChunkPartLoader loader = Loader();
		// With powerChance at 1, the loop below can expect a power-up to become active within its
		// 55 steps.
		loader.powerChance = 1;
		Scene.Frame(0.02f);
		Play();
		bool meteors = false, power = false, mirrored = false;
		// The three flags are ORed, so each only has to hold at some step. The distance window
		// must hold at every step.
		for (int i = 0; i < 55; i++)
		{
			Scene.Run(1, 0.2f);
			// The laid track's far end, dist, must stay between 500 and 3000 ahead of the runner.
			Assert.InRange(loader.dist - player.transform.position.z, 500, 3000);
			// Only meteors that are still airborne and ahead of the runner count.
			meteors |= loader.mets.Any(m => m.airborn && m.zPos > player.transform.position.z);
			power |= stats.teleporting || stats.superMan;
			mirrored |= !loader.flip;
		}
		Assert.True(meteors && power && mirrored);
		// The desert flag stays false because the run never reaches zone 2.
		Assert.Equal(1, loader.lastZone);
		Assert.False(pause.GetComponent<ActivatePauseTest>().desert);
		NoExceptions();
	}

	[Fact]
	public void ThePowerUpTakesTheMaterialOfTheZoneItIsPlacedIn()
	{
		ChunkPartLoader loader = Loader();
		loader.power.AddComponent(typeof(Renderer));
		// Three distinct Material instances let Assert.Same tell by reference which zone's
		// material the power-up took.
		Material[] zones = ((removeShadow)loader.power.AddComponent(typeof(removeShadow))).zones = new[] { new Material(), new Material(), new Material() };
		loader.powerChance = 1;
		Scene.Frame(0.02f);
		Play();
		Assert.Same(zones[0], loader.powerup.renderer.material);
		float first = loader.powerup.transform.position.z;
		// The runner passes this one by, so the next chunk places it again.
		loader.powerup.collider.enabled = false;
		// Switching to zone 2 means the next placement should take zones[1].
		pause.GetComponent<ActivatePauseTest>().chunkSys.SendMessage("Zone2");
		loader.powerChance = 1;
		// The loop stops as soon as the power-up moves, or after 100 steps. The NotEqual below
		// catches the case where it never moves.
		for (int i = 0; i < 100 && loader.powerup.transform.position.z == first; i++) Scene.Run(0.2f, 0.05f);
		Assert.NotEqual(first, loader.powerup.transform.position.z);
		Assert.Same(zones[1], loader.powerup.renderer.material);
		NoExceptions();
	}

	[Fact]
	public void AChunkWithoutSomePartsOrMeteorsLoadsWhatItHasAndTheNextChunksKeepTheirPlace()
	{
		ChunkPartLoader loader = Loader();
		// Filler chunks 2 and 3 ship part 0 alone and no meteor file.
		loader.chunksNumber = new[] { 4, 2, 2 };
		Scene.Frame(0.02f);
		// Every zone still lists four chunks, so chunks with missing files leave their slot in
		// place instead of shifting the later chunks down.
		Assert.All(loader.ObjLocs, zone => Assert.Equal(4, zone[0].Count));
		Assert.All(loader.MetLocs, zone => Assert.Equal(4, zone[0].Count));
		Assert.NotEmpty(loader.ObjLocs[0][0][3][0]);
		Assert.NotEmpty(loader.MetLocs[0][0][1]);
		Play();
		Scene.Run(30, 0.2f);
		NoExceptions();
	}

	[Fact]
	public void AfterARunTheLoaderParksItsPiecesAndBuildsAgainFromTheStart()
	{
		ChunkPartLoader loader = Loader();
		Scene.Frame(0.02f);
		Play();
		Scene.Run(10, 0.2f);
		// -52000 is the starting dist, as the reset assert below shows, so dist must have advanced
		// past it.
		Assert.True(loader.dist > -52000);
		// OutOfGame and QuickQuit broadcast OutGame; the title's Play sends EnterGame again.
		pause.BroadcastMessage("OutGame");
		// Every clone is parked at or below z -600000.
		Assert.All(loader.objsClones.SelectMany(p => p), o => Assert.True(o.transform.position.z <= -600000));
		pause.SendMessage("EnterGame");
		Assert.Equal(-52000, loader.dist);
		// Anything above the parking depth was placed again, and it must lie in the first 1000 of
		// track behind -52000.
		var placed = loader.objsClones.SelectMany(p => p).Where(o => o.transform.position.z > -600000).ToList();
		Assert.NotEmpty(placed);
		Assert.All(placed, o => Assert.InRange(o.transform.position.z, -53000, -52000));
		NoExceptions();
	}

	[Fact]
	public void MarksOnTheGroundTellTheirZoneAndCavesNarrowTheTrackFor2000()
	{
		// The marks sit 300 apart at -54900, -54600 and -54300, so the runner meets desert, then
		// end, then cave.
		Trigger("desert", 50, typeof(TriggerLoadChunDesertk)).transform.position = new Vector3(0, 0, -54900);
		Trigger("end", 50, typeof(TriggerLoadChunkEnd)).transform.position = new Vector3(0, 0, -54600);
		Trigger("cave", 50, typeof(CaveChunk), typeof(CaveChunkCam)).transform.position = new Vector3(0, 0, -54300);
		Play();
		Scene.Run(0.5f);
		// The desert mark counts only in zone 2; the end mark starts zone 3.
		Assert.True(pause.GetComponent<ActivatePauseTest>().desert);
		// slowSpeed is 68 after the desert mark and 65 after the end mark.
		Assert.Equal(68, stats.slowSpeed);
		Scene.Run(2.5f);
		Assert.False(pause.GetComponent<ActivatePauseTest>().endworld);
		Assert.Equal(65, stats.slowSpeed);
		// The cave sets the stats and camera cave flags, raises the camera's heiDef to 100 and
		// narrows sideMax from 100 to 60. Both are restored after the next 7 units of running.
		Assert.True(stats.cave && cam.cave && cam.heiDef == 100);
		Assert.Equal(60, player.GetComponent<flickMoveTest>().sideMax);
		Scene.Run(7);
		Assert.False(stats.cave);
		Assert.Equal(100, player.GetComponent<flickMoveTest>().sideMax);
		NoExceptions();
	}

	[Fact]
	public void DebugLoaderLaysFillChunksAheadOfTheRunner()
	{
		// The scene's own chunk object is removed so the debug loader is the only one.
		Object.Destroy(GameObject.FindGameObjectWithTag("chunk"));
		var loader = Make("chunk", typeof(ReadTestDebug)).GetComponent<ReadTestDebug>();
		loader.chunksNumber = 10;
		loader.zoneNumber = 4;
		// Enumerable.Repeat puts the same piece object in all eight slots, while the Select below
		// builds four separate grounds.
		loader.objs = Enumerable.Repeat(Piece(), 8).ToArray();
		loader.objsMaxes = Enumerable.Repeat(6, 8).ToArray();
		loader.objsCounts = new int[8];
		loader.ground = Enumerable.Range(0, 4).Select(i => Ground(1)).ToArray();
		loader.play = loader.shop = loader.credits = loader.achieve = loader.power = Prefab();
		loader.asteroids = new GameObject[20];
		loader.asteroidObject = Asteroids();
		Scene.Frame(0.02f);
		Play();
		Assert.Equal(0, loader.grounds[0][0].transform.position.z);
		// Moving the runner back to -500 checks that the window below holds from behind the first
		// ground.
		player.transform.position = new Vector3(0, 0, -500);
		for (int i = 0; i < 20; i++)
		{
			Scene.Run(1, 0.2f);
			// Here dist + 2000 is measured, and it must stay between 1000 and 6000 ahead.
			Assert.InRange(loader.dist + 2000 - player.transform.position.z, 1000, 6000);
		}
		Assert.Contains(loader.asteroids, a => a.transform.position.z > player.transform.position.z);
		NoExceptions();
	}
}

public class EarlierTrackTests : EarlierScene
{
	[Fact]
	public void ChunksFromTheLayoutsAreLaidAheadAsTheRunnerMeetsTheirTriggers()
	{
		var loader = Make("chunk", typeof(ReadTest)).GetComponent<ReadTest>();
		loader.fileName = "chunk";
		loader.chunksNumber = 10;
		loader.zoneNumber = 4;
		loader.objs = Enumerable.Repeat(TrackScene.Piece(), 8).ToArray();
		loader.objsMaxes = Enumerable.Repeat(6, 8).ToArray();
		loader.objsCounts = new int[8];
		loader.ground = Enumerable.Range(0, 4).Select(i => TrackScene.Ground(1)).ToArray();
		loader.play = loader.credits = loader.power = TrackScene.Prefab();
		loader.asteroids = new GameObject[7];
		loader.asteroidObject = TrackScene.Asteroids();
		Scene.Frame(0.02f);
		Scene.Frame(0.02f);
		// EnterGame is sent directly instead of calling Play.
		pause.SendMessage("EnterGame");
		// InGame lays zone 0's chunk 2 at z 0: a bush at 100, gems, a log and fences.
		Assert.Equal(0, loader.grounds[0][0].transform.position.z);
		Assert.Contains(loader.objsClones[7], o => o.transform.position == new Vector3(0, 0, 100));
		Assert.Contains(loader.objsClones[1], o => Mathf.Abs(o.transform.position.x) == 50 && o.transform.position.z == 600);
		Assert.Equal(4, loader.objsClones[0].Count(o => o.transform.position.z >= 0));
		runner.transform.position = new Vector3(0, 0, -100);
		// Worked example: 100 frames of 60 each take the runner from -100 to 5900, and dist must
		// end at 6000.
		for (int i = 0; i < 100; i++)
		{
			runner.transform.position += new Vector3(0, 0, 60);
			Scene.Frame(0.2f);
			Assert.InRange(loader.dist + 2000 - runner.transform.position.z, 1000, 4000);
		}
		Assert.Equal(6000, loader.dist);
		// The furthest ground in the first two zones lies exactly at dist.
		Assert.Equal(loader.dist, loader.grounds[1].Concat(loader.grounds[0]).Max(g => g.transform.position.z));
		Assert.Contains(loader.asteroids, a => a.transform.position.z > runner.transform.position.z);
		TrackScene.NoExceptions();
	}
}

public class SpawnerTests : EarlierScene
{
	[Fact]
	public void OrderedChunksFollowTheRunnerAndObjectsSpawnWhereTheirSpawnerStands()
	{
		GameObject speed = Make("speed");
		var chunks = Make("chunks", typeof(spawnOrderedChunks)).GetComponent<spawnOrderedChunks>();
		chunks.chunks = Enumerable.Range(0, 6).Select(i => { GameObject c = TrackScene.Prefab(); c.name = "chunk" + i; return c; }).ToArray();
		chunks.startspeed = 120;
		var spawner = Make("spawner", typeof(spawnObject)).GetComponent<spawnObject>();
		spawner.rootObj = TrackScene.Prefab();
		spawner.transform.position = new Vector3(30, 0, 700);
		Scene.Frame(0.02f);
		// The speed object's z is set to startspeed, 120.
		Assert.Equal(120, speed.transform.position.z);
		// Three chunks start 1000 apart at 0, 1000 and 2000.
		Assert.Equal(new float[] { 0, 1000, 2000 }, chunks.currentChunks.Select(c => c.transform.position.z));
		Scene.Run(0.1f, 0.02f);
		// The spawned object stands at the spawner's position and is parented to it.
		Assert.Equal(new Vector3(30, 0, 700), spawner.obj.transform.position);
		Assert.Equal(spawner.transform, spawner.obj.transform.parent);
		// Past 3 s, the chunk 1400 behind the runner gives way to the next, 1000 beyond the last.
		runner.transform.position = new Vector3(0, 0, 1500);
		Scene.Run(3.1f, 0.1f);
		// chunk0's slot is reused by chunk3, placed at 3000, 1000 beyond chunk2.
		Assert.Equal(new[] { "chunk3(Clone)", "chunk1(Clone)", "chunk2(Clone)" }, chunks.currentChunks.Select(c => c.name));
		Assert.Equal(3000, chunks.currentChunks[0].transform.position.z);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Untagged").Count(o => o.name.StartsWith("chunk")));
		// Past the last chunk the order starts again from the first.
		runner.transform.position = new Vector3(0, 0, 6500);
		Scene.Run(3.1f, 0.1f);
		// After chunk5, the next chunk is chunk0, laid at 6000.
		Assert.Equal(new[] { "chunk4(Clone)", "chunk5(Clone)", "chunk0(Clone)" }, chunks.currentChunks.Select(c => c.name));
		Assert.Equal(6000, chunks.currentChunks[2].transform.position.z);
	}
}
