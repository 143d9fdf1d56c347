using System;
using UnityEngine;
using Xunit;

public class AchievementTests : TestScene
{
	static Achievements MakeAchievements()
	{
		GameObject go = Make("achieve", typeof(Achievements));
		var ach = (Achievements)go.GetComponent(typeof(Achievements));
		ach.achievementsComplete = new bool[15];
		ach.achievementProgress = new float[15];
		ach.fronts = new Texture[15];
		for (int i = 0; i < 15; i++) ach.fronts[i] = new Texture2D(200 + i, 100);
		ach.front = new GameObject("front", typeof(GUITexture));
		ach.back = new GameObject("back", typeof(GUITexture));
		ach.back.guiTexture.texture = new Texture2D(300, 120);
		return ach;
	}

	[Fact]
	public void AsteroidHitUnlocksShowsTheBannerAndTheMenuListsItAfterARestart()
	{
		Achievements ach = MakeAchievements();
		var player = Make("Player", typeof(SphereCollider), typeof(StatsTest));
		((StatsTest)player.GetComponent(typeof(StatsTest))).enabled = false;
		var rock = new GameObject("rock", typeof(SphereCollider), typeof(asteroid));
		rock.collider.isTrigger = true;
		Scene.Frame(0.02f);
		Assert.True(ach.achievementsComplete[7]);
		Assert.Same(ach.fronts[7], ach.front.guiTexture.texture);
		Scene.Run(1, 0.05f);
		Assert.True(ach.front.guiTexture.enabled);
		Assert.Equal(Screen.height * 0.4f * 0.75f, ach.front.guiTexture.pixelInset.y, 2);
		Scene.Run(3.1f, 0.05f);
		Assert.False(ach.front.guiTexture.enabled);
		ach.SendMessage("Save");

		// A new session: the achievements load from PlayerPrefs; the menu button opens the list.
		Scene.Clear();
		ach = MakeAchievements();
		UnityEngine.Object.DontDestroyOnLoad(ach.gameObject);
		var done = new Texture2D(10, 10);
		achieveMenu menu = null;
		Scene.builders["preachieve"] = () =>
		{
			menu = (achieveMenu)new GameObject("menu", typeof(achieveMenu)).GetComponent(typeof(achieveMenu));
			menu.achieve = Scene.Prefab(new GameObject("panel", typeof(GUITexture)));
			menu.panels = new GameObject[15];
			menu.details = new GameObject[15];
			menu.achText = new Texture[15];
			menu.panelDone = done;
		};
		var pause = Make("pause", typeof(ActivatePauseTest), typeof(AudioSource));
		((ActivatePauseTest)pause.GetComponent(typeof(ActivatePauseTest))).clip = new AudioClip[2];
		var button = new GameObject("achButton", typeof(GUITexture), typeof(clickAchieveTest));
		var b = (clickAchieveTest)button.GetComponent(typeof(clickAchieveTest));
		b.uptext = b.downtext = new Texture2D(100, 50);
		button.transform.parent = new GameObject("a").transform;
		button.transform.parent.parent = new GameObject("b").transform;
		button.transform.parent.parent.parent = pause.transform;
		Scene.Frame(0.02f);
		Input.mousePosition = new Vector3(20, 20, 0);
		Input.SetMouseButton(1, true);
		Scene.Frame(0.02f);
		Input.SetMouseButton(1, false);
		Scene.Frame(0.02f);
		Scene.Frame(0.02f);
		Assert.Equal("preachieve", Application.loadedLevelName);
		Assert.Same(done, menu.panels[7].guiTexture.texture);
		Assert.NotSame(done, menu.panels[6].guiTexture.texture);
		Assert.Empty(Debug.exceptions);
	}
	[Fact]
	public void TravelAndSpendingCarryOverSessionsAndUnlockOnlyPastTheirThresholds()
	{
		Achievements ach = MakeAchievements();
		ach.TeleportTravel(30);
		ach.SpendGems(50000);
		Assert.False(ach.achievementsComplete[2] || ach.achievementsComplete[4]);
		ach.Save();
		Scene.Clear();
		ach = MakeAchievements();
		Scene.Frame(0.02f);
		Assert.Equal(new[] { 30f, 50000f }, new[] { ach.achievementProgress[2], ach.achievementProgress[4] });
		ach.TeleportTravel(0.1f);
		ach.SpendGems(1);
		Assert.True(ach.achievementsComplete[2] && ach.achievementsComplete[4]);
		ach.HardReset();
		Scene.Clear();
		ach = MakeAchievements();
		Scene.Frame(0.02f);
		Assert.False(ach.achievementsComplete[2] || ach.achievementsComplete[4]);
		Assert.Equal(0, ach.achievementProgress[2]);
	}

	[Fact]
	public void AHitlessRunUnlocksNoTouchWhenTheRunEnds()
	{
		Achievements ach = MakeAchievements();
		var pause = Make("pause", typeof(ActivatePauseTest));
		var runner = Make("Player", typeof(StatsTest), typeof(flickMoveTest), typeof(CaveAmbient), typeof(AudioSource));
		runner.transform.parent = pause.transform;
		var stats = (StatsTest)runner.GetComponent(typeof(StatsTest));
		stats.movement = (flickMoveTest)runner.GetComponent(typeof(flickMoveTest));
		stats.ambient = (CaveAmbient)runner.GetComponent(typeof(CaveAmbient));
		pause.BroadcastMessage("OutGame");
		runner.SendMessage("UpSpeed", (object)0f); // lava
		pause.BroadcastMessage("OutGame");
		Assert.False(ach.achievementsComplete[6]);
		pause.BroadcastMessage("OutGame");
		Assert.True(ach.achievementsComplete[6]);
	}
}
