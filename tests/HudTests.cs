/*
 * Drives the in-run HUD scripts of both game versions and checks what they show: clock text, score
 * text, digit-sprite readouts, hit pop-ups, screen-anchored layout and the slider knob. Most tests
 * parent the HUD pieces under a pause controller and take a first frame. They then send EnterGame
 * and EndPause to the controller so a run is under way before time is advanced. The digit and
 * pop-up tests give each script a texture set and compare which texture each slot ends up holding.
 */
using UnityEngine;
using Xunit;
using static FinishTests;

public class HudTests : TestScene
{
	[Fact]
	public void ClockShowsMinutesAndPaddedSecondsOfTheRun()
	{
		GameObject pause = Make("pause", typeof(ActivatePauseTest));
		var clock = new GameObject("clock", typeof(GUIText), typeof(HudTimeTest));
		clock.transform.parent = pause.transform;
		Scene.Frame(0.02f);
		// As TitleScreenController.Play starts a run.
		pause.SendMessage("EnterGame");
		pause.SendMessage("EndPause");
		// Sixty-five seconds is one minute and five, so the seconds are shown padded to two digits
		// as 1:05.
		Scene.Run(65, 0.05f);
		Assert.Equal("1:05", clock.guiText.text);
	}

	[Fact]
	public void LaterScoreShowsTheRunnersScoreOnlyInGame()
	{
		GameObject pause = Make("pause", typeof(ActivatePauseTest));
		Make("chunk");
		var score = new GameObject("score", typeof(GUIText), typeof(ScoreTest));
		score.transform.parent = pause.transform;
		var runner = Make("Player", typeof(StatsTest)).GetComponent<StatsTest>();
		// Disabling the runner and its goals script stops their Update, so the score can only
		// change through the UpScore message below.
		runner.enabled = false;
		runner.dynAch = Make("dynAch", typeof(DynamicAchievements)).GetComponent<DynamicAchievements>();
		runner.dynAch.enabled = false;
		runner.dynAch.achievementsComplete = new[] { true, true, true };
		Scene.Frame(0.02f);
		// Before the run starts, the score text stays hidden.
		Assert.False(score.guiText.enabled);
		pause.SendMessage("EnterGame");
		pause.SendMessage("EndPause");
		// As a chest scores on the runner.
		runner.SendMessage("UpScore", 50);
		Scene.Frame(0.02f);
		Assert.True(score.guiText.enabled);
		Assert.Equal("_50", score.guiText.text);
	}

	[Fact]
	public void EarlierHudShowsTheRunTimeScoreAndGemsAsDigits()
	{
		GameObject runner = Make("Player", typeof(Stats));
		runner.GetComponent<Stats>().enabled = false;
		GameObject level = Make("level", typeof(storeLevel));
		GameObject pause = Make("pause", typeof(ActivatePause));
		var clock = Child(pause, "clock", typeof(HudTime)).GetComponent<HudTime>();
		// The slot counts differ: four digits for the clock, six for the score and seven for the
		// gems.
		clock.nums = new GameObject[4];
		var score = Child(pause, "score", typeof(Score)).GetComponent<Score>();
		score.nums = new GameObject[6];
		var gems = Make("gems", typeof(GemCount)).GetComponent<GemCount>();
		gems.nums = new GameObject[7];
		foreach (MonoBehaviour hud in new MonoBehaviour[] { clock, score, gems })
		{
			// Reflection reaches the field named textures on each of the three different script
			// types and gives them all the same digits set.
			hud.GetType().GetField("textures").SetValue(hud, digits);
			Fill(hud);
		}
		Scene.Frame(0.02f);
		pause.SendMessage("EnterGame");
		pause.SendMessage("EndPause");
		// 754 seconds is 12 minutes 34 seconds, which the four clock digits read back as 1234.
		Scene.Run(754, 0.5f);
		// As obstacles score on the runner and the runner banks its gems.
		runner.SendMessage("UpScore", 1205);
		level.SendMessage("AddGems", 1200);
		Scene.Frame(0.02f);
		Assert.Equal(1234, Shown(clock.nums));
		Assert.Equal(1205, Shown(score.nums));
		// 1205 needs only four of the six score slots, and the slot at index 4 holds the blank
		// texture instead of a zero.
		Assert.Same(score.blank, score.nums[4].guiTexture.texture);
		Assert.Equal(1200, Shown(gems.nums));
	}

	static GameObject Popup()
	{
		// A points popup with six textures, one per hit kind. The size fields let it reach its 40
		// cap within half a second, which the test reads back scaled from a 480-wide layout.
		var p = new GameObject("popup", typeof(GUITexture), typeof(points)).GetComponent<points>();
		p.textures = new Texture2D[6];
		Fill(p);
		p.startSize = 8;
		p.sizeCap = 40;
		p.rateGrow = 2;
		p.startAlpha = 100;
		p.rateAlpha = 0.4f;
		return Scene.Prefab(p.gameObject);
	}

	[Fact]
	public void HitsPopUpOnTheFirstFreePopupAndFadeSoItServesAgain()
	{
		var relay = Make("points", typeof(relay)).GetComponent<relay>();
		relay.effect = relay.amount = Popup();
		// There are two slots each for effects and amounts and one for charges, so the third hit,
		// which has a negative w, goes to the charges pool.
		relay.effects = new GameObject[2];
		relay.amounts = new GameObject[2];
		relay.charge = new[] { relay.amount };
		relay.charges = new GameObject[1];
		Scene.Run(0.04f, 0.02f);
		// As a chest, then a fence, then a charged hit (negative w) send them.
		relay.SendMessage("RelayPoints", new Vector4(100, 200, 50, 3));
		relay.SendMessage("RelayPoints", new Vector4(700, 300, 50, 2));
		relay.SendMessage("RelayPoints", new Vector4(10, 20, 50, -1));
		points first = relay.amounts[0].GetComponent<points>(), second = relay.amounts[1].GetComponent<points>();
		Assert.True(first.hit && second.hit && relay.charges[0].GetComponent<points>().hit);
		// The w value picks the texture: w = 3 gives textures[3] on the first amount, and w = 2
		// gives textures[2] on the second effect.
		Assert.Same(first.textures[3], first.guiTexture.texture);
		Assert.Same(second.textures[2], relay.effects[1].guiTexture.texture);
		Scene.Run(0.5f, 0.02f);
		Rect inset = second.guiTexture.pixelInset;
		// The inset is measured from the screen centre: inset.x + (width + Screen.width) / 2 gives
		// back the 700, 300 that the hit was sent to.
		Assert.Equal(new Vector2(700, 300), new Vector2(inset.x + (inset.width + Screen.width) / 2, inset.y + (inset.height + Screen.height) / 2));
		Assert.Equal(40 * Screen.width / 480f, inset.width, 0);
		// After about 1.1 seconds in all, both popups have faded and are free, so the next hit
		// takes the first slot and leaves the second idle.
		Scene.Run(0.6f, 0.02f);
		Assert.False(first.hit || second.hit);
		relay.SendMessage("RelayPoints", new Vector4(100, 200, 50, 1));
		Assert.True(first.hit && !second.hit);
	}

	[Fact]
	public void HudPiecesAnchorToTheScreenScaledFromA768WideLayout()
	{
		fit[] f = new fit[3];
		orient[] anchors = { orient.BOTR, orient.TOPL, orient.CENT };
		for (int i = 0; i < 3; i++)
		{
			f[i] = new GameObject("hud", typeof(GUITexture), typeof(fit)).GetComponent<fit>();
			f[i].guiTexture.texture = new Texture2D(64, 32);
			f[i].orien = anchors[i];
			f[i].inX = 10;
			f[i].inY = 20;
		}
		var text = new GameObject("text", typeof(GUIText), typeof(fitText)).GetComponent<fitText>();
		text.orien = orient.TOPC;
		text.wid = 100;
		text.hei = 20;
		// A pulsing glow only drifts a little from its scale each frame.
		var glow = new GameObject("glow", typeof(pulse));
		glow.transform.localScale = new Vector3(2, 2, 2);
		Scene.Frame(0.02f);
		Assert.InRange(glow.transform.localScale.x, 1.99f, 2.01f);
		// 960 x 640 screen: ratio 1.25.
		Assert.Equal(new Rect(867.5f, 25, 81, 41), f[0].guiTexture.pixelInset);
		// The 64 x 32 texture scales to 80 x 40 and the inset 10, 20 scales to 12.5, 25. For
		// bottom-right, x = 960 - 12.5 - 80 = 867.5 and y = 25. For top-left, y = 640 - 25 - 40 =
		// 575.
		Assert.Equal(new Rect(12.5f, 575, 81, 41), f[1].guiTexture.pixelInset);
		// For centre, x = (960 - 80) / 2 + 12.5 = 452.5 and y = (640 - 40) / 2 + 25 = 325.
		Assert.Equal(new Rect(452.5f, 325, 81, 41), f[2].guiTexture.pixelInset);
		// The text box scales to 125 x 25, so top-centre gives x = (960 - 125) / 2 = 417.5 and y =
		// 640 - 25 = 615.
		Assert.Equal(new Vector2(417.5f, 615), text.guiText.pixelOffset);
	}

	[Fact]
	public void SliderKnobFollowsThePointerAlongItsBarAndFlickersWhenLetGo()
	{
		var knob = Fill(new GameObject("knob", typeof(GUITexture), typeof(AudioSource), typeof(UIWaypoint)).GetComponent<UIWaypoint>());
		knob.audio.clip = new AudioClip { length = 5 };
		knob.guiTexture.pixelInset = new Rect(0, 0, 40, 40);
		knob.bar = new GameObject("bar", typeof(GUITexture));
		knob.bar.guiTexture.pixelInset = new Rect(100, 0, 400, 40);
		Scene.Frame(0.02f);
		// As the pause object broadcasts it when a run starts.
		knob.SendMessage("InGame");
		Input.mousePosition = new Vector3(300, 60, 0);
		Scene.Frame(0.02f);
		// 300 minus half of the 40-wide knob gives 280.
		Assert.Equal(280, knob.guiTexture.pixelInset.x);
		Assert.Same(knob.pressed, knob.guiTexture.texture);
		Assert.True(knob.audio.isPlaying);
		Input.mousePosition = new Vector3(490, 20, 0);
		Scene.Frame(0.02f);
		// 490 - 20 = 470 would run past the bar's right end, so the knob stops at 100 + 400 - 40 =
		// 460.
		Assert.Equal(460, knob.guiTexture.pixelInset.x);
		Input.mousePosition = new Vector3(490, 80, 0);
		// The pointer moves to y 80. The knob keeps 460 and shows flicker2, and its sound stops.
		Scene.Run(0.6f, 0.05f);
		Assert.Equal(460, knob.guiTexture.pixelInset.x);
		Assert.Same(knob.flicker2, knob.guiTexture.texture);
		Assert.False(knob.audio.isPlaying);
	}
}
