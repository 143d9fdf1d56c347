using UnityEngine;
using Xunit;

/// <summary>The title screen as the main scene holds it: under the kept pause object, with its menus.</summary>
public class TitleTests : TestScene
{
	readonly TitleScreenController title;
	readonly ActivatePauseTest global;
	readonly GameObject pause;

	GUITexture Gui(float x, float y, float w = 200, float h = 100, params System.Type[] types)
	{
		GUITexture g = Part<GUITexture>(types);
		g.pixelInset = new Rect(x, y, w, h);
		return g;
	}

	/// <summary>A part of the title, under it as the menus are, so it is kept with the pause object.</summary>
	T Part<T>(params System.Type[] types) where T : Component
	{
		var go = new GameObject(typeof(T).Name, types);
		go.transform.parent = title.transform;
		return go.AddComponent<T>();
	}

	public TitleTests()
	{
		pause = Make("pause", typeof(ActivatePauseTest), typeof(dontDestroy));
		global = pause.GetComponent<ActivatePauseTest>();
		Make("chunk", typeof(ChunkPartLoader)).GetComponent<ChunkPartLoader>().enabled = false;
		Make("level", typeof(storeLevel));
		GameObject player = Make("Player", typeof(StatsTest), typeof(LoadSkinTest));
		player.GetComponent<LoadSkinTest>().Skins = new[] { Scene.Prefab(new GameObject("skin")) };
		GameObject t = Make("title", typeof(TitleScreenController));
		t.transform.parent = pause.transform;
		title = t.GetComponent<TitleScreenController>();
		title.global = global;
		title.player = player;
		title.trippy = player.GetComponent<StatsTest>();
		title.shop = Gui(0, 0);
		title.ach = Gui(0, 100);
		title.settings = Gui(0, 200);
		title.title = Gui(0, 400);
		title.goalMenu = Gui(0, 0);
		title.settMenu = Gui(0, 0);
		title.thatFuckingLine = Gui(0, 0);
		title.loadTop = Gui(0, 640, 960, 400);
		title.loadBot = Gui(0, -400, 960, 400);
		title.dino = Part<Animation>();
		title.dino.AddClip("Intro", 2);
		title.dino.AddClip("Sleep", 1, true);
		title.eruption = Part<ParticleSystem>();
		title.smoke = Part<ParticleSystem>();
		title.sparks = Part<ParticleSystem>();
		title.particles = new ParticleSystem[0];
		title.cam = Part<Camera>().transform;
		title.Shockwave = new GameObject("shockwave").transform;
		title.tap = Part<Renderer>().transform;
		title.playSound = title.loadingSound = title.unloadingSound = Part<AudioSource>();
		title.amb = Part<AudioSource>();
		title.amb.clip = new AudioClip { length = 100 };
		title.amb.Play();
		// The menu parts that the title switches, kept but out of the pause object's broadcasts.
		var menu = new GameObject("menu").AddComponent<PauseMenu>();
		Object.DontDestroyOnLoad(menu.gameObject);
		menu.enabled = false;
		menu.music = Gui(0, 0, 50, 50, typeof(clickMuteMusicPause));
		menu.sound = Gui(0, 0, 50, 50, typeof(clickMuteEffectsPause));
		menu.music.transform.parent = menu.sound.transform.parent = menu.transform;
		menu.ach1Desc = Part<GUIText>();
		menu.ach2Desc = menu.ach3Desc = Part<GUIText>();
		menu.ach1Ico = menu.ach2Ico = menu.ach3Ico = Gui(0, 0);
		menu.achStar = new[] { Gui(0, 0), Gui(0, 0), Gui(0, 0) };
		menu.ach1Tick = menu.ach2Tick = menu.ach3Tick = Gui(0, 0);
		menu.achIcos = new Texture[10];
		menu.stars = new Texture[] { new Texture2D(40, 40) };
		menu.dynAchiev = new GameObject("goals").AddComponent<DynamicAchievements>();
		menu.dynAchiev.enabled = false;
		menu.dynAchiev.achievementTypes = new[] { 400, 1, 2 };
		menu.dynAchiev.achievementStars = new[] { 1, 1, 1 };
		menu.dynAchiev.achievementProgress = new[] { 12.7f, 0, 0 };
		menu.dynAchiev.achievDescs = new[] { "Run # m", "b", "c" };
		title.pauseMenu = menu;
		title.back = Gui(760, 540, 200, 100, typeof(MenuButton)).GetComponent<MenuButton>();
		title.back.main = title;
		title.credit = Gui(760, 0, 200, 100, typeof(CreditButton)).GetComponent<CreditButton>();
		title.credit.main = title;
		Scene.Frame(0.02f);
	}

	[Fact]
	public void TapOnTheTitlePlaysTheIntroThenStartsTheRun()
	{
		Assert.True(global.paused);
		Tap(600, 300);
		Assert.False(title.title.enabled);
		Assert.False(title.amb.isPlaying);
		Scene.Run(0.6f, 0.02f);
		Assert.True(title.eruption.isPlaying);
		Assert.False(title.smoke.isPlaying);
		Assert.False(title.dino.isPlaying);
		Scene.Run(0.6f, 0.02f);
		Assert.True(title.dino.IsPlaying("Intro"));
		Assert.Equal(2, title.dino["Intro"].speed);
		Assert.True(title.Shockwave.localScale.x > 50);
		Assert.False(global.ingame);
		Scene.Run(0.8f, 0.02f);
		Assert.True(global.ingame);
		Assert.False(global.paused);
		Assert.False(title.cam.camera.enabled);
		Assert.Equal(1, title.Shockwave.localScale.x);
		Assert.True(title.dino.IsPlaying("Sleep"));
		Assert.True(title.thatFuckingLine.enabled);
		Assert.Empty(Debug.exceptions);
	}

	[Fact]
	public void SettingsOpenBehindTheCurtainAndBackReturnsToTheTitle()
	{
		Tap(100, 250);
		Assert.True(title.loading);
		Scene.Run(0.6f, 0.02f);
		// The curtain has closed (panels met at 0.4 of the height) and opened again on the menu.
		Assert.False(title.loading || title.unloading);
		Assert.Equal(640, title.loadTop.pixelInset.y);
		Assert.True(title.settMenu.enabled);
		Assert.True(title.pauseMenu.music.GetComponent<clickMuteMusicPause>().settings);
		Assert.True(title.back.guiTexture.enabled);
		Assert.False(title.title.enabled || title.shop.enabled);
		Tap(800, 600);
		Assert.True(title.loading);
		Scene.Run(0.6f, 0.02f);
		Assert.False(title.settMenu.enabled);
		Assert.False(title.back.guiTexture.enabled);
		Assert.True(title.title.enabled && title.settings.enabled && title.shop.enabled);
		Assert.True(title.amb.isPlaying);
		Assert.False(title.disabled);
		Assert.Empty(Debug.exceptions);
	}

	[Fact]
	public void GoalsOpenWithTheirProgressAndBackHidesThem()
	{
		Tap(100, 150);
		Scene.Run(0.6f, 0.02f);
		Assert.True(title.goalMenu.enabled && title.pauseMenu.ach1Desc.enabled);
		Assert.Equal("Run 12 m", title.pauseMenu.ach1Desc.text);
		Tap(800, 600);
		Scene.Run(0.6f, 0.02f);
		Assert.False(title.goalMenu.enabled || title.pauseMenu.ach1Desc.enabled);
		Assert.True(title.title.enabled);
		Assert.Empty(Debug.exceptions);
	}

	[Fact]
	public void ShopLoadsItsSceneOnceTheCurtainHasClosedAndKillsTheLoader()
	{
		GameObject loader = new GameObject("loader", typeof(KillWhenLoad));
		Tap(100, 50);
		Scene.Frame(0.02f);
		Assert.True(loader);
		Assert.Equal("", Application.loadedLevelName);
		Scene.Run(0.3f, 0.02f);
		Assert.Equal("preshop", Application.loadedLevelName);
		Assert.False(loader);
		Assert.Empty(Debug.exceptions);
	}

	[Fact]
	public void CreditsFromSettingsScrollTheirPagesAndCloseBackToTheGame()
	{
		GUITexture[] pages = new GUITexture[7];
		CloseCredits close = null;
		Scene.builders["precredits"] = () =>
		{
			var credits = new GameObject("credits", typeof(CreditScroll)).GetComponent<CreditScroll>();
			for (int i = 0; i < 7; i++) pages[i] = new GameObject("page", typeof(GUITexture)).guiTexture;
			credits.credits = pages;
			close = new GameObject("close", typeof(GUITexture), typeof(CloseCredits)).GetComponent<CloseCredits>();
			close.transform.position = new Vector3(0.9f, 0.9f, 0);
			close.guiTexture.pixelInset = new Rect(-20, -20, 40, 40);
		};
		Tap(100, 250);
		Scene.Run(0.6f, 0.02f);
		Tap(800, 50);
		Scene.Run(0.3f, 0.02f);
		Assert.Equal("precredits", Application.loadedLevelName);
		Assert.False(title.back.guiTexture.enabled || title.credit.guiTexture.enabled);
		// The credits scene opens the curtain that closed over the title, and its pages scroll up.
		float y = pages[0].pixelInset.y;
		Scene.Run(2, 0.02f);
		Assert.False(title.unloading);
		Assert.Equal(640, title.loadTop.pixelInset.y);
		Assert.Equal(y + 200, pages[0].pixelInset.y, 1);
		Assert.Equal(y + 200 - 6 * 1024, pages[6].pixelInset.y, 1);
		Scene.Run(60, 0.1f);
		Assert.Equal(0, pages[6].pixelInset.y);
		// A tap that starts off the close button does nothing; one on it closes back to the game.
		Input.SetTouches(new Touch(TouchPhase.Began, new Vector2(100, 100)));
		Scene.Frame(0.02f);
		Input.SetTouches(new Touch(TouchPhase.Ended, new Vector2(864, 576)));
		Scene.Frame(0.02f);
		Assert.False(title.loading);
		Input.SetTouches(new Touch(TouchPhase.Began, new Vector2(864, 576)));
		Scene.Frame(0.02f);
		Input.SetTouches(new Touch(TouchPhase.Ended, new Vector2(864, 576)));
		Scene.Run(0.3f, 0.02f);
		Assert.Equal("preEndless", Application.loadedLevelName);
		Assert.Empty(Debug.exceptions);
	}

	[Fact]
	public void ShopCloseButtonListensOnlyOnceShownAndGoesBackToTheGame()
	{
		GameObject shop = new GameObject("shop", typeof(closeShopTest));
		GameObject button = new GameObject("close", typeof(GUITexture), typeof(clickClose));
		button.transform.parent = shop.transform;
		// Drawn at the screen's centre, offset by its inset: 430 to 530 across, 270 to 370 up.
		button.transform.position = new Vector3(0.5f, 0.5f, 0);
		button.guiTexture.pixelInset = new Rect(-50, -50, 100, 100);
		// As the shop's controller does when it opens.
		title.MenuUnloading();
		Tap(450, 350);
		Assert.False(title.loading);
		button.SendMessage("Appear");
		// A press dragged in from outside the button is no close.
		Input.mousePosition = new Vector3(100, 100, 0);
		Input.SetMouseButton(1, true);
		Scene.Frame(0.02f);
		Tap(450, 350);
		Assert.False(title.loading);
		Tap(450, 350);
		Assert.True(title.loading);
		Scene.Run(0.3f, 0.02f);
		Assert.Equal("preEndless", Application.loadedLevelName);
	}

	[Fact]
	public void PauseMenuCreditsButtonClicksAndLoadsTheCreditsOutOfGameOnly()
	{
		AudioSource sound = pause.AddComponent<AudioSource>();
		global.clip = new[] { new AudioClip(), new AudioClip() };
		GameObject loader = new GameObject("loader", typeof(KillWhenLoad));
		GameObject panel = new GameObject("panel");
		panel.transform.parent = new GameObject("menu").transform;
		panel.transform.parent.parent = pause.transform;
		GameObject button = new GameObject("credits", typeof(GUITexture), typeof(clickCreditsTest));
		button.transform.parent = panel.transform;
		var credits = button.GetComponent<clickCreditsTest>();
		credits.uptext = credits.downtext = new Texture2D(200, 100);
		button.guiTexture.pixelInset = new Rect(400, 300, 200, 100);
		title.Disable();
		pause.BroadcastMessage("InGame");
		Tap(450, 350);
		Assert.Null(sound.lastOneShot);
		pause.BroadcastMessage("OutGame");
		Input.mousePosition = new Vector3(450, 350, 0);
		Input.SetMouseButton(1, true);
		Scene.Frame(0.02f);
		Assert.Same(global.clip[0], sound.lastOneShot);
		Input.SetMouseButton(1, false);
		Scene.Frame(0.02f);
		Assert.Equal("precredits", Application.loadedLevelName);
		Assert.False(loader);
	}
}
