/*
 * Checks obstacles, ramps, lava and mud in the later game, and fences, stacks, chests, birds and
 * the headbutting skin in the earlier one. The later tests build each obstacle with Obstacle,
 * start the run and let the parked-then-running runner meet it. They then read the runner's score,
 * hit time and flags along with the obstacle's own state. The earlier tests place pieces with Meet
 * and step frames, checking score, speed, animations and spawned objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ObstacleTests : TrackScene
{
	/// <summary>An obstacle as the chunk pools hold it: hitObject with a body that disappears and
	/// a burst of particles, ahead of the parked runner.</summary>
	GameObject Obstacle(float speed, int score, float z)
	{
		GameObject o = Trigger("obstacle", 20, typeof(hitObject), typeof(AudioSource));
		o.GetComponent<hitObject>().speed = speed;
		o.GetComponent<hitObject>().score = score;
		o.GetComponent<hitObject>().particles = new Transform[0];
		var body = new GameObject("body", typeof(Renderer), typeof(disappear), typeof(particle), typeof(ParticleSystem));
		// This burst size of 5 is what the first test reads back as particleCount.
		body.GetComponent<particle>().count = 5;
		body.transform.parent = o.transform;
		o.transform.position = new Vector3(0, 0, z);
		return o;
	}

	[Fact]
	public void RunnerKnocksAnObstacleOverAndTheLoaderRevivesIt()
	{
		GameObject log = Obstacle(1.5f, 30, -54900);
		Play();
		Scene.Run(1);
		Assert.True(log.GetComponent<hitObject>().knockedOver);
		Assert.False(log.GetComponentInChildren(typeof(Renderer)).renderer.enabled);
		Assert.Equal(5, log.GetComponentInChildren(typeof(ParticleSystem)).particleSystem.particleCount);
		// Knocking the log over scores its 30 and shakes the camera by 50.
		Assert.Equal(30, stats.score);
		Assert.Equal(50, cam.horMag);
		// The loader moves it ahead and broadcasts Revive: it stands again and hurts again.
		log.transform.position = player.transform.position + new Vector3(0, 0, 250);
		log.BroadcastMessage("Revive");
		Assert.True(log.GetComponentInChildren(typeof(Renderer)).renderer.enabled);
		Scene.Run(1);
		// The revived log scores again, so 30 + 30 = 60.
		Assert.Equal(60, stats.score);
		NoExceptions();
	}

	[Fact]
	public void AsteroidBlastKnocksObstaclesOverSoTheRunnerPassesUnhurt()
	{
		GameObject log = Obstacle(0.2f, 30, -54900);
		GameObject blast = Trigger("asteroid", 30);
		// The blast is not a trigger, so it strikes the log as a solid body. The log is marked
		// asteroidHit, and the runner passes with no hit time and no score.
		blast.collider.isTrigger = false;
		blast.transform.position = log.transform.position;
		Play();
		Scene.Run(1);
		Assert.True(log.GetComponent<hitObject>().asteroidHit);
		Assert.Equal(0, stats.hitTime);
		Assert.Equal(0, stats.score);
		NoExceptions();
	}

	[Fact]
	public void RampLaunchesTheRunnerOverGroundObstaclesButNotAirOnes()
	{
		GameObject ramp = Obstacle(1, 0, -54950);
		ramp.GetComponent<hitObject>().fly = true;
		GameObject log = Obstacle(0.2f, 30, -54800);
		// The log gets a wide 80 radius yet is left standing by the launched runner. The ring
		// raised by 60 is knocked over for its 100.
		log.GetComponent<SphereCollider>().radius = 80;
		GameObject ring = Obstacle(1.5f, 100, -54700);
		ring.GetComponent<hitObject>().air = true;
		ring.transform.position += new Vector3(0, 60, 0);
		Play();
		Scene.Run(1.5f);
		Assert.True(stats.flying);
		Assert.False(log.GetComponent<hitObject>().knockedOver);
		Assert.True(ring.GetComponent<hitObject>().knockedOver);
		Assert.Equal(0, stats.hitTime);
		Assert.Equal(100, stats.score);
		NoExceptions();
	}

	[Fact]
	public void LavaHurtsEveryFrameTheRunnerStaysInIt()
	{
		GameObject lava = Obstacle(0, 0, -55000);
		// nooff keeps the lava up, and the 400 radius keeps the runner inside it for the whole 0.4
		// seconds, so hit time builds to between 2 and 4.
		lava.GetComponent<hitObject>().nooff = true;
		lava.GetComponent<SphereCollider>().radius = 400;
		Play();
		Scene.Run(0.4f);
		Assert.True(lava.GetComponent<hitObject>().inside);
		Assert.True(stats.inlava > 0);
		Assert.InRange(stats.hitTime, 2, 4);
		NoExceptions();
	}

	[Fact]
	public void MudSlidesTheRunnerForASecondAndAHalf()
	{
		GameObject mud = Trigger("mud", 20, typeof(MudSlide), typeof(AudioSource));
		mud.transform.position = new Vector3(0, 0, -54900);
		Play();
		Scene.Run(0.7f);
		// After 0.7 seconds the mud has sunk to y -3.5.
		Assert.Equal(-3.5f, mud.transform.position.y);
		Assert.True(stats.sliding && mud.GetComponent<MudSlide>().knockedOver);
		Assert.True(GameObject.FindGameObjectWithTag("skin").animation.IsPlaying("Slide"));
		Assert.True(player.GetComponent<flickMoveTest>().spinningRate > 0);
		Scene.Run(1.5f);
		// After 1.5 more seconds the slide has ended.
		Assert.False(stats.sliding);
		mud.BroadcastMessage("Revive");
		// Revive sets the mud back so it can be met again.
		Assert.False(mud.GetComponent<MudSlide>().knockedOver);
		NoExceptions();
	}
}

public class EarlierObstacleTests : EarlierScene
{
	[Fact]
	public void EarlierRunnerBreaksFencesStacksChestsAndBirdsOnceEach()
	{
		GameObject fence = Meet(typeof(WoodFence));
		Meet(typeof(Haystack));
		Meet(typeof(Chest));
		GameObject bird = Meet(typeof(bird));
		bird.GetComponent<bird>().i = TrackScene.Prefab();
		Scene.Run(0.5f);
		// The fence, stack, chest and bird each score once, in that order: 150 + 100 + 200 + 500 =
		// 950.
		Assert.Equal(150 + 100 + 200 + 500, runner.score);
		// Out of game the runner stands at 250; each hit keeps inc + 0.02 of it (weight 1.1).
		Assert.Equal(250 * 0.77f * 0.87f * 0.42f * 0.92f, runner.speed, 2);
		Assert.True(fence.animation.IsPlaying("Hit"));
		// Hitting the bird moves it to y -500, and exactly one prefab clone is spawned.
		Assert.Equal(-500, bird.transform.position.y);
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), o => o.name == "prefab(Clone)");
		TrackScene.NoExceptions();
	}

	[Fact]
	public void SkinHeadbuttsAnObstacleJustAheadAndRunsAtTheRunnersPace()
	{
		GameObject skin = GameObject.FindGameObjectWithTag("skin");
		skin.transform.parent = runner.transform;
		((animation)skin.AddComponent(typeof(animation))).legspeed = 125;
		GameObject melon = Meet(typeof(Watermelon));
		melon.tag = "melon";
		// At 40, the melon is too far ahead for the headbutt.
		melon.transform.position = new Vector3(0, 0, 40);
		Scene.Frame(0.02f);
		pause.SendMessage("EnterGame");
		Scene.Run(0.1f);
		Assert.False(skin.animation.IsPlaying("Headbutt"));
		// Clips play at the runner's speed over legspeed: 250 and up over 125.
		Assert.All(skin.animation.Cast<AnimationState>(), s => Assert.InRange(s.speed, 2, runner.speed / 125));
		// A stone wall at 35, just ahead, sets off the headbutt that the melon did not.
		Meet(typeof(StoneWall)).transform.position = new Vector3(0, 0, 35);
		Scene.Frame(0.02f);
		Assert.True(skin.animation.IsPlaying("Headbutt"));
		TrackScene.NoExceptions();
	}
}
