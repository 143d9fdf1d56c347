/*
 * Checks pickups: a gem drawn toward the runner and taken, a power-up that either teleports or
 * makes a superman behind a sliding banner, and the earlier game's gem, melon and grower. Each
 * test places the pickup ahead of the runner, starts the run and checks the score, the runner's
 * flags and what is shown.
 */
using UnityEngine;
using Xunit;

public class PickupTests : TrackScene
{
	[Fact]
	public void RunnerPullsAGemInAndCollectsIt()
	{
		Make("rot", typeof(GlobalRotator));
		GameObject gem = Trigger("gem", 30, typeof(GemMag), typeof(disappear), typeof(Renderer), typeof(AudioSource));
		gem.GetComponent<GemMag>().dis = gem.GetComponent<disappear>();
		gem.GetComponent<GemMag>().audioSound = gem.audio;
		gem.transform.position = new Vector3(20, 0, -54900);
		Play();
		Scene.Run(1);
		Assert.Equal(1, stats.score);
		Assert.False(gem.renderer.enabled);
		// The gem started at x 20 and has moved in toward the runner.
		Assert.True(gem.transform.position.x < 20);
		NoExceptions();
	}

	// The power-up's roll: 6 to 9 teleports with its banner, 1 to 5 makes a superman with his.
	[Theory]
	[InlineData(2, true)]
	[InlineData(1, false)]
	public void PowerUpTeleportsOrMakesASupermanBehindItsBanner(int seed, bool teleport)
	{
		GameObject power = Trigger("power", 30, typeof(Teleporter));
		power.transform.position = new Vector3(0, 0, -54900);
		GameObject tele = new GameObject("teleBanner", typeof(GUITexture), typeof(TeleSplash));
		GameObject fly = new GameObject("flyBanner", typeof(GUITexture), typeof(flySplash));
		tele.transform.parent = fly.transform.parent = pause.transform;
		tele.guiTexture.pixelInset = fly.guiTexture.pixelInset = new Rect(960, 0, 200, 100);
		Play();
		// The seed is set after Play so that the power-up's roll follows it: seed 2 gives a
		// teleport and seed 1 a superman.
		UnityEngine.Random.seed = seed;
		Scene.Run(1);
		var apt = pause.GetComponent<ActivatePauseTest>();
		Assert.Equal(teleport, stats.teleporting);
		Assert.Equal(teleport, player.GetComponent<flickMoveTest>().teleport);
		Assert.Equal(!teleport, stats.superMan && stats.flying);
		Assert.True(apt.paused);
		// The banner starts off screen at 960 and slides in to 380 while the run is paused. A
		// second and a half later it is back at 960 and play has resumed.
		Assert.Equal(380, (teleport ? tele : fly).guiTexture.pixelInset.x);
		Scene.Run(1.5f);
		Assert.False(apt.paused);
		Assert.Equal(960, (teleport ? tele : fly).guiTexture.pixelInset.x);
		NoExceptions();
	}
}

public class EarlierPickupTests : EarlierScene
{
	[Fact]
	public void EarlierRunnerTakesAGemAMelonAndAGrowerOnceEach()
	{
		GameObject gem = Meet(typeof(gems));
		gem.AddComponent(typeof(Renderer));
		gem.AddComponent(typeof(disappear));
		Meet(typeof(Watermelon));
		Meet(typeof(Grower));
		Scene.Run(0.5f);
		// One gem is banked in the level store. The score reads 10 and the grower has tripled the
		// runner's x scale.
		Assert.Equal(1, GameObject.FindGameObjectWithTag("level").GetComponent<storeLevel>().gems);
		Assert.Equal(10, runner.score);
		Assert.False(gem.renderer.enabled);
		Assert.Equal(3, runner.transform.localScale.x);
		// The earlier runner stands at 250 out of game, so a speed above 250 comes from the boost.
		Assert.True(runner.boost > 0 && runner.speed > 250);
		TrackScene.NoExceptions();
	}
}
