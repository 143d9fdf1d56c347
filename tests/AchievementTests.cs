/*
 * Drives two systems through a simulated scene: the fixed achievements (fifteen unlock flags with
 * progress) and the three rolled goals. Each test builds the objects it needs, steps frames with
 * Scene.Frame or Scene.Run, and calls or messages the scripts as the game would. A session ends
 * with Scene.Clear and a rebuild, so whatever is checked after that came back through PlayerPrefs.
 * Some tests also preset PlayerPrefs to start from a chosen saved state.
 */
using System;
using UnityEngine;
using Xunit;

public class AchievementTests : TestScene
{
	/// <summary>
	/// Builds an Achievements object with all fifteen slots empty and a separate front texture per
	/// slot, so Assert.Same can tell which banner is showing. It also adds the front and back
	/// banner objects that it draws on.
	/// </summary>
	internal static Achievements MakeAchievements()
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
		// Only the player's collider matters here, so its StatsTest is switched off.
		var player = Make("Player", typeof(SphereCollider), typeof(StatsTest));
		((StatsTest)player.GetComponent(typeof(StatsTest))).enabled = false;
		var rock = new GameObject("rock", typeof(SphereCollider), typeof(asteroid));
		rock.collider.isTrigger = true;
		// One frame is enough for the rock hit to unlock slot 7 and put that slot's front texture
		// on the banner.
		Scene.Frame(0.02f);
		Assert.True(ach.achievementsComplete[7]);
		Assert.Same(ach.fronts[7], ach.front.guiTexture.texture);
		Scene.Run(1, 0.05f);
		Assert.True(ach.front.guiTexture.enabled);
		// After a second the banner is up. Its inset y is 0.4 × 0.75 of the screen height, which
		// is 180 on a 600-pixel screen.
		Assert.Equal(Screen.height * 0.4f * 0.75f, ach.front.guiTexture.pixelInset.y, 2);
		// After 4.1 seconds in all the banner has gone again. Save then writes the unlocked slot
		// for the next session.
		Scene.Run(3.1f, 0.05f);
		Assert.False(ach.front.guiTexture.enabled);
		ach.SendMessage("Save");

		// A new session: the achievements load from PlayerPrefs; the menu button opens the list.
		Scene.Clear();
		ach = MakeAchievements();
		// Keeps the achievements object alive through the switch to the preachieve level.
		UnityEngine.Object.DontDestroyOnLoad(ach.gameObject);
		var done = new Texture2D(10, 10);
		achieveMenu menu = null;
		// Runs when preachieve loads. It makes the menu with fifteen empty panel and detail slots
		// and the texture a finished panel should show, and keeps the menu for the asserts.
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
		// Each parent assignment keeps the world pose, so the button ends up three levels below
		// the pause object without moving.
		button.transform.parent = new GameObject("a").transform;
		button.transform.parent.parent = new GameObject("b").transform;
		button.transform.parent.parent.parent = pause.transform;
		Scene.Frame(0.02f);
		// A click at (20, 20): pressed for one frame, released on the next, then one more frame
		// before the loaded level is checked.
		Input.mousePosition = new Vector3(20, 20, 0);
		Input.SetMouseButton(1, true);
		Scene.Frame(0.02f);
		Input.SetMouseButton(1, false);
		Scene.Frame(0.02f);
		Scene.Frame(0.02f);
		Assert.Equal("preachieve", Application.loadedLevelName);
		// Only slot 7 was saved as unlocked, so only its panel shows the done texture.
		Assert.Same(done, menu.panels[7].guiTexture.texture);
		Assert.NotSame(done, menu.panels[6].guiTexture.texture);
		Assert.Empty(Debug.exceptions);
	}
	[Fact]
	public void TravelAndSpendingCarryOverSessionsAndUnlockOnlyPastTheirThresholds()
	{
		Achievements ach = MakeAchievements();
		// Travel of 30 and 50000 gems leave slots 2 and 4 locked. The progress is saved, then read
		// back on the first frame after the rebuild.
		ach.TeleportTravel(30);
		ach.SpendGems(50000);
		Assert.False(ach.achievementsComplete[2] || ach.achievementsComplete[4]);
		ach.Save();
		Scene.Clear();
		ach = MakeAchievements();
		Scene.Frame(0.02f);
		Assert.Equal(new[] { 30f, 50000f }, new[] { ach.achievementProgress[2], ach.achievementProgress[4] });
		// Adding 0.1 travel and 1 gem unlocks both slots. So the travel threshold lies above 30
		// and at most 30.1, and the gem threshold above 50000 and at most 50001.
		ach.TeleportTravel(0.1f);
		ach.SpendGems(1);
		Assert.True(ach.achievementsComplete[2] && ach.achievementsComplete[4]);
		// HardReset clears what was saved, so the next session starts with both slots locked and
		// no travel.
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
		// The runner sits under the pause object, so OutGame broadcast from pause also reaches the
		// runner's scripts.
		runner.transform.parent = pause.transform;
		var stats = (StatsTest)runner.GetComponent(typeof(StatsTest));
		stats.movement = (flickMoveTest)runner.GetComponent(typeof(flickMoveTest));
		stats.ambient = (CaveAmbient)runner.GetComponent(typeof(CaveAmbient));
		pause.BroadcastMessage("OutGame");
		runner.SendMessage("UpSpeed", (object)0f); // lava
		// The run that took the lava hit ends without slot 6. The following run has no hit and
		// ends with slot 6 unlocked.
		pause.BroadcastMessage("OutGame");
		Assert.False(ach.achievementsComplete[6]);
		pause.BroadcastMessage("OutGame");
		Assert.True(ach.achievementsComplete[6]);
	}

	/// <summary>The goals (tag dynAch) and the pause menu that shows them, every field of the menu filled.</summary>
	static DynamicAchievements MakeGoals()
	{
		Make("pause");
		Make("Player");
		var menu = (PauseMenu)new GameObject("menu", typeof(GUITexture), typeof(PauseMenu)).GetComponent(typeof(PauseMenu));
		// Fills the menu's fields by type. Single GUITexture and GUIText fields get objects of
		// their own, GUITexture arrays get three, Texture arrays get ten blank textures, and any
		// other array gets three empty slots.
		foreach (var f in typeof(PauseMenu).GetFields())
			if (f.FieldType == typeof(GUITexture)) f.SetValue(menu, new GameObject(f.Name, typeof(GUITexture)).guiTexture);
			else if (f.FieldType == typeof(GUIText)) f.SetValue(menu, new GameObject(f.Name, typeof(GUIText)).guiText);
			else if (f.FieldType == typeof(GUITexture[])) f.SetValue(menu, Array.ConvertAll(new int[3], i => new GameObject("g", typeof(GUITexture)).guiTexture));
			else if (f.FieldType == typeof(Texture[])) f.SetValue(menu, Array.ConvertAll(new int[10], i => (Texture)new Texture2D(8, 8)));
			else if (f.FieldType.IsArray && f.FieldType != typeof(Texture[])) f.SetValue(menu, Array.CreateInstance(f.FieldType.GetElementType(), 3));
		// The first back and the first goal icon share one texture.
		menu.backs[0].texture = menu.ach1Ico.texture = new Texture2D(8, 8);
		var dyn = (DynamicAchievements)Make("dynAch", typeof(DynamicAchievements), typeof(AudioSource)).GetComponent(typeof(DynamicAchievements));
		dyn.achievementTypes = new int[3];
		dyn.achievementProgress = new float[3];
		dyn.achievementsComplete = new bool[3];
		dyn.achievementStars = new int[3];
		dyn.achievDescs = new string[3];
		// Three goal slots, three stars needed at each of ten levels, and a one-second clip so the
		// completion sound can be seen playing.
		dyn.levelRequirements = new[] { 3, 3, 3, 3, 3, 3, 3, 3, 3, 3 };
		dyn.pausemenu = menu;
		dyn.audio.clip = new AudioClip { length = 1 };
		return dyn;
	}

	[Fact]
	public void GoalsAreRolledDescribedCompletedShownInThePauseMenuRerolledAndSaved()
	{
		DynamicAchievements dyn = MakeGoals();
		// With nothing saved, the first frame rolls the goals. Slot 0 gets 400 with the first-run
		// text, the other two divided by ten give 0 and 1, and every slot gets a description.
		Scene.Frame(0.02f);
		Assert.Equal(400, dyn.achievementTypes[0]);
		Assert.Equal(new[] { 0, 1 }, new[] { dyn.achievementTypes[1] / 10, dyn.achievementTypes[2] / 10 });
		Assert.Equal("End your\nfirst run", dyn.achievDescs[0]);
		Assert.Equal(-1, Array.IndexOf(dyn.achievDescs, null));
		// As StatsTest does when the runner dies.
		dyn.TrippyDie();
		// Dying completes slot 0, starts that slot's fade in the pause menu and plays the sound.
		Assert.True(dyn.achievementsComplete[0] && dyn.pausemenu.fadeEnabled[0] && dyn.audio.isPlaying);
		dyn.pausemenu.SendMessage("InGame");
		// Opening the pause menu copies each description and ticks only the completed slot.
		dyn.pausemenu.SendMessage("Pause");
		Assert.Equal(dyn.achievDescs[2], dyn.pausemenu.ach3Desc.text);
		Assert.True(dyn.pausemenu.ach1Tick.enabled && !dyn.pausemenu.ach2Tick.enabled);
		// As the finish screen does once its stars are counted.
		dyn.EndGameStuff();
		// EndGameStuff rerolls the completed slot: it clears the flag and gives the slot a new
		// type and text, and the type must differ from slot 1.
		Assert.False(dyn.achievementsComplete[0]);
		// Tier 0, in either group: the other two slots hold one of each.
		Assert.InRange(dyn.achievementTypes[0], 0, 15);
		Assert.InRange(dyn.achievementTypes[0] % 10, 0, 5);
		Assert.NotEqual(dyn.achievementTypes[1], dyn.achievementTypes[0]);
		Assert.NotEqual("End your\nfirst run", dyn.achievDescs[0]);
		// The rolled types are saved, so after a rebuild the first frame loads the same three.
		int[] types = (int[])dyn.achievementTypes.Clone();
		Scene.Clear();
		dyn = MakeGoals();
		Scene.Frame(0.02f);
		Assert.Equal(types, dyn.achievementTypes);
		Assert.Empty(Debug.exceptions);
	}

	[Fact]
	public void OneRunGoalsResetAtRunEndLastingOnesKeepAndALevelUpRaisesTheTierOfNewGoals()
	{
		// Preset save: types 2, 10 and 12 at level 4 with 2 level points, all loaded on the first
		// frame.
		PlayerPrefs.SetInt("DynType0", 2);
		PlayerPrefs.SetInt("DynType1", 10);
		PlayerPrefs.SetInt("DynType2", 12);
		PlayerPrefs.SetInt("level", 4);
		PlayerPrefs.SetInt("levelProg", 2);
		DynamicAchievements dyn = MakeGoals();
		Scene.Frame(0.02f);
		for (int i = 0; i < 3; i++)
		{
			dyn.HitMud(false);
			dyn.Cave();
		}
		// Three mud hits and caves, then 700 gems, complete only slot 2. The menu shows the
		// running counts against their targets of 4 slides and 750 gems.
		dyn.GemScore(700);
		Assert.Equal(new[] { false, false, true }, dyn.achievementsComplete);
		dyn.pausemenu.SendMessage("InGame");
		dyn.pausemenu.SendMessage("Pause");
		Assert.Equal("Hit 3 of 4 mud slides\nin one run", dyn.pausemenu.ach1Desc.text);
		Assert.Equal("Collect 700 of 750 gems", dyn.pausemenu.ach2Desc.text);
		dyn.AddStar();
		// After AddStar and EndGameStuff, the one-run slot 0 drops to 0, the lasting gem slot
		// keeps 700, and completed slot 2 is rerolled into 100..105 with no progress. The level
		// points go from 2 to 3, the requirement at every level, so the level becomes 5 and the
		// points restart at 0.
		dyn.EndGameStuff();
		Assert.Equal(new[] { 0f, 700f, 0f }, dyn.achievementProgress);
		Assert.InRange(dyn.achievementTypes[2], 100, 105);
		Assert.Equal(new[] { 5, 0 }, new[] { PlayerPrefs.GetInt("level", 0), PlayerPrefs.GetInt("levelProg", -1) });
	}
}
