/*
 * Checks the meteor hazards of both game versions: superman showers, chunk meteors and asteroids
 * struck at layout positions, and the older meteor, asteroid and suspense scripts. The later tests
 * assemble each meteor from prefab copies joined by SetTail, SetShadow and SetImpact, and parent
 * it under the pause object. They start the run with Play and step frames until the rock lands.
 * They then check the shadow, the impact marker, the camera shake and the progress of the goal set
 * in the first goal slot. Each test ends with NoExceptions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MeteorTests : TrackScene
{
	static T Copy<T>(GameObject prefab) where T : Component
	{
		// Each part of a meteor is a fresh instance of its prefab, found by the component it
		// needs.
		return ((GameObject)Object.Instantiate(prefab)).GetComponent<T>();
	}

	[Fact]
	public void SupermanBringsAShowerThatLandsAheadOfTheRunner()
	{
		// The first goal slot takes type 13, and the shower drives its progress to 4.
		dyn.achievementTypes[0] = 13;
		MeteorControl shower = Shower();
		Play();
		Scene.Run(0.5f);
		player.SendMessage("Super");
		Scene.Run(0.1f);
		Assert.True(stats.superMan);
		Assert.All(shower.airborn, Assert.True);
		float z = player.transform.position.z;
		// Right after Super, every impact marker lies 150 to 1800 ahead of the runner and is
		// knocked over and hidden until its rock lands.
		Assert.All(shower.roidImpacts, i => Assert.InRange(i.transform.position.z, z + 150, z + 1800));
		Assert.All(shower.roidImpacts, i => Assert.True(i.hit.knockedOver && !i.renderer.enabled));
		// Eight seconds later every rock has landed and each impact stands visible and upright
		// again.
		Scene.Run(8);
		Assert.All(shower.airborn, Assert.False);
		Assert.All(shower.roidImpacts, i => Assert.True(!i.hit.knockedOver && i.renderer.enabled));
		Assert.Equal(4, dyn.achievementProgress[0]);
		NoExceptions();
	}

	[Fact]
	public void ChunkMeteorFallsToLandWhenTheRunnerComes()
	{
		dyn.achievementTypes[0] = 113;
		var met = Copy<ChunkMeteor>(Prefab(typeof(ChunkMeteor), typeof(AudioSource)));
		met.metSpeed = 1000;
		met.SetTail(Copy<MeteorTail>(Prefab(typeof(MeteorTail))));
		met.SetShadow(Copy<MeteorShadow>(Prefab(typeof(Renderer), typeof(MeteorShadow))));
		met.SetImpact(Copy<MeteorImpact>(Impact()));
		met.transform.parent = pause.transform;
		Play();
		Scene.Run(0.5f);
		// The loader strikes 1000 past the start of the part it builds.
		int dist = GameObject.FindGameObjectWithTag("chunk").GetComponent<ChunkPartLoader>().dist = (int)player.transform.position.z;
		var spot = new List<int> { 40, 0, 1000 };
		// The list holds x, y and a z offset ahead of dist.
		met.Strike(spot);
		// With x 40, y 0 and an offset of 1000, the shadow sits at (40, 0, dist + 1000).
		Assert.Equal(new Vector3(40, 0, dist + 1000), met.shadow.transform.position);
		// The loader's layout keeps its offset for the next time the chunk is picked.
		Assert.Equal(1000, spot[2]);
		Assert.True(met.shadow.renderer.enabled && met.impact.hit.knockedOver);
		while (player.transform.position.z < dist + 850) Scene.Frame(0.02f);
		// With 150 still to go, the meteor is still falling; it has landed by the time the runner
		// reaches the spot.
		Assert.True(met.airborn);
		while (player.transform.position.z < dist + 1000) Scene.Frame(0.02f);
		Assert.False(met.airborn);
		Assert.True(!met.shadow.renderer.enabled && met.impact.renderer.enabled && !met.impact.hit.knockedOver);
		// A chunk meteor landing shakes the camera by 10, where the asteroid below shakes it by
		// 50.
		Assert.Equal(10, cam.horMag);
		Assert.Equal(1, dyn.achievementProgress[0]);
		NoExceptions();
	}

	[Fact]
	public void AsteroidBlastsAShockwaveAndWaitsForTheRunnerToPassBeforeTheNext()
	{
		dyn.achievementTypes[0] = 3;
		GameObject wave = Prefab(typeof(ShockWave), typeof(SphereCollider));
		// The shockwave carries the asteroid tag, the same tag the blast in the obstacle tests
		// uses to knock obstacles over.
		wave.tag = "asteroid";
		var rock = Copy<RndAst>(Prefab(typeof(RndAst), typeof(AudioSource)));
		rock.shockwave = Copy<ShockWave>(wave);
		rock.wave = Copy<ShockWaveAnimation>(Prefab(typeof(Renderer), typeof(ShockWaveAnimation)));
		// The wave has four frames, and after the blast it rests on the last one, images[3].
		rock.wave.images = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
		rock.SetTail(Copy<MeteorTail>(Prefab(typeof(MeteorTail))));
		rock.SetShadow(Copy<AstShadow>(Prefab(typeof(AstShadow))));
		rock.shadow.targets = new Transform[0];
		rock.SetImpact(Copy<MeteorImpact>(Impact()));
		rock.transform.parent = pause.transform;
		Play();
		rock.Strike(new List<int> { 0, 0, -54500 });
		Assert.False(rock.wave.renderer.enabled);
		while (rock.airborn) Scene.Frame(0.02f);
		Assert.True(rock.shockwave.collider.enabled && rock.shockwave.impacted && rock.wave.go);
		Assert.Equal(50, cam.horMag);
		Assert.Equal(1, dyn.achievementProgress[0]);
		Scene.Run(0.3f);
		// By 0.3 seconds on, the shockwave collider is off again.
		Assert.False(rock.shockwave.collider.enabled);
		Assert.Equal(rock.wave.images[3], rock.wave.renderer.material.mainTexture);
		// The next strike waits until the runner is 1000 past this one.
		rock.Strike(new List<int> { 0, 0, -52000 });
		// A strike at -52000 is refused while the runner is short of -53500, which is 1000 past
		// the -54500 strike.
		Assert.False(rock.airborn);
		while (player.transform.position.z < -53500) Scene.Frame(0.02f);
		rock.Strike(new List<int> { 0, 0, -52000 });
		Assert.True(rock.airborn);
		NoExceptions();
	}
}

public class EarlierMeteorTests : EarlierScene
{
	[Fact]
	public void SupermanBringsMeteorsThatFallHideAndComeBack()
	{
		var rock = Make("meteor", typeof(meteor), typeof(AudioSource)).GetComponent<meteor>();
		rock.transform.parent = pause.transform;
		rock.height = 100;
		rock.asteroidSpeed = 500;
		var body = new GameObject("body", typeof(Renderer), typeof(disappearAsteroid), typeof(meteorBeam));
		body.transform.parent = rock.transform;
		Scene.Frame(0.02f);
		pause.SendMessage("EnterGame");
		runner.SendMessage("Super");
		Assert.True(rock.shower);
		// A shower places the rock 1320 to 2000 ahead of the runner and 330 to 500 up.
		Assert.InRange(rock.transform.position.z, runner.transform.position.z + 1320, runner.transform.position.z + 2000);
		Assert.InRange(rock.transform.position.y, 330, 500);
		Scene.Frame(0.02f);
		// The beam body stretches down to the ground, so its y scale is minus the rock's height.
		Assert.Equal(-rock.transform.position.y, body.transform.localScale.y);
		while (!rock.impact) Scene.Frame(0.02f);
		Assert.False(body.renderer.enabled);
		Assert.Equal(2, cam.horMag);
		// About 1.1 seconds after landing, the body shows again and the rock is lifted above 300
		// for another fall.
		Scene.Run(1.1f);
		Assert.True(body.renderer.enabled && !rock.impact);
		Assert.True(rock.transform.position.y > 300);
		// Stopped as it lands, it stays out of play.
		while (!rock.impact) Scene.Frame(0.02f);
		rock.SendMessage("Stop");
		Scene.Run(1.1f);
		// The stopped rock is parked at z -6000.
		Assert.Equal(-6000, rock.transform.position.z);
		TrackScene.NoExceptions();
	}

	[Fact]
	public void AsteroidDropsOntoItsShadowAhead()
	{
		var group = Make("asteroids", typeof(asteroidControl)).GetComponent<asteroidControl>();
		group.transform.parent = pause.transform;
		group.roid = TrackScene.Prefab(typeof(asteroid), typeof(AudioSource));
		group.shad = TrackScene.Prefab(typeof(asteroidShadow));
		group.height = 300;
		Scene.Frame(0.02f);
		pause.SendMessage("EnterGame");
		var rock = group.aster.GetComponent<asteroid>();
		Assert.InRange(group.transform.position.z, 0, 500);
		// The drop height is the group's z plus 300, rounded up, so a group at z 120.4 drops the
		// rock from y 421.
		Assert.Equal(Mathf.CeilToInt(group.transform.position.z + 300), rock.transform.position.y);
		while (!rock.impact) Scene.Frame(0.02f);
		Assert.True(rock.transform.position.y <= 0);
		Assert.Equal(10, cam.horMag);
		Assert.Equal(100, rock.asteroidSpeed);
		TrackScene.NoExceptions();
	}

	[Fact]
	public void SuspenseRumblesThenShakesTheCameraHalfASecondLater()
	{
		var suspense = Make("suspense", typeof(SuspenseMeteors), typeof(AudioSource)).GetComponent<SuspenseMeteors>();
		suspense.transform.parent = pause.transform;
		suspense.audio.clip = new AudioClip { length = 3 };
		Scene.Frame(0.02f);
		pause.SendMessage("EnterGame");
		// At 0.4 seconds the rumble plays with no shake yet; by 0.6 seconds the shake is 50, and
		// it holds there through 1.8 seconds.
		Scene.Run(0.4f, 0.02f);
		Assert.True(suspense.audio.isPlaying);
		Assert.Equal(0, cam.horMag);
		Scene.Run(0.2f, 0.02f);
		Assert.Equal(50, cam.horMag);
		Scene.Run(1.2f, 0.02f);
		Assert.Equal(50, cam.horMag);
		TrackScene.NoExceptions();
	}
}
