/*
 * Checks scene changes through the Scene.builders map and Application.loadedLevelName, and the
 * objects and buttons that trigger them. Button tests place GUITextures at viewport positions and
 * press them with touches or mouse clicks.
 */
using UnityEngine;
using Xunit;

public class ScenesTests : TestScene
{
	[Fact]
	public void BootChainLoadsEachSceneByNameAndKeepsTheKeptObjects()
	{
		GameObject kept = new GameObject("music", typeof(dontDestroy));
		GameObject boot = new GameObject("boot", typeof(zStartApp));
		// Each entry maps a level name to what loading it creates. The expected chain is
		// Splashtest, then splash2, then Endless through preEndless.
		Scene.builders["Splashtest"] = () => new GameObject("splash", typeof(Splash1));
		Scene.builders["splash2"] = () => new GameObject("splash", typeof(Splash));
		Scene.builders["preEndless"] = () => new GameObject("pre", typeof(LoadNamedLevel)).GetComponent<LoadNamedLevel>().levelName = "Endless";
		Scene.Frame(0.02f);
		Assert.Equal("", Application.loadedLevelName);
		Scene.Frame(0.02f);
		Assert.Equal("Splashtest", Application.loadedLevelName);
		// The boot object is gone once the first level loads. Each splash then takes two 0.02 s
		// frames.
		Assert.False(boot);
		Scene.Run(0.04f, 0.02f);
		Assert.Equal("splash2", Application.loadedLevelName);
		Scene.Run(0.04f, 0.02f);
		Assert.Equal("Endless", Application.loadedLevelName);
		// The loading scenes (preEndless, preshop...) load their level on their second frame.
		Application.LoadLevel("preEndless");
		Scene.Frame(0.02f);
		Assert.Equal("preEndless", Application.loadedLevelName);
		Scene.Frame(0.02f);
		Assert.Equal("Endless", Application.loadedLevelName);
		// dontDestroy keeps this object alive through every load.
		Assert.True(kept);
		Assert.Empty(Debug.errors);
		Assert.Empty(Debug.exceptions);
	}

	[Fact]
	public void GameSceneMutesUntilZ1500SkinsTheRunnerAndItsLoaderDiesOnKillLoader()
	{
		GameObject pause = Make("pause", typeof(ActivatePauseTest));
		Make("level", typeof(storeLevel));
		GameObject player = Make("Player", typeof(StatsTest), typeof(LoadSkinTest));
		player.GetComponent<LoadSkinTest>().Skins = new[] { Scene.Prefab(new GameObject("skin", typeof(Renderer))) };
		GameObject loader = new GameObject("loader", typeof(KillWhenLoad));
		GameObject blocker = new GameObject("blocker", typeof(loadblocker));
		GameObject hudHolder = new GameObject("hudHolder", typeof(MakeHud));
		hudHolder.GetComponent<MakeHud>().hud = Scene.Prefab(new GameObject("hud", typeof(GUIText)));
		new GameObject("charLoader", typeof(CharLoader));
		Scene.Frame(0.02f);
		// After the first frame the sound is muted, the skin and the HUD are parented, and the
		// loader hangs under pause.
		Assert.Equal(0, AudioListener.volume);
		Assert.Same(player.transform, player.GetComponentInChildren(typeof(Renderer)).transform.parent);
		Assert.Same(hudHolder.transform, hudHolder.GetComponentInChildren(typeof(GUIText)).transform.parent);
		Assert.Same(pause.transform, loader.transform.parent);
		Scene.Frame(0.02f);
		Assert.True(blocker);
		// Past z 1500 the blocker is destroyed and the volume returns to 1.
		player.transform.position = new Vector3(0, 0, 1501);
		Scene.Frame(0.02f);
		Assert.False(blocker);
		Assert.Equal(1, AudioListener.volume);
		// The loader is a child of pause, so the broadcast reaches it.
		pause.BroadcastMessage("KillLoader");
		Scene.Frame(0.02f);
		Assert.False(loader);
	}

	[Fact]
	public void LoadButtonsShowTheLoadingScreenThenLoadTheirLevel()
	{
		GUITexture screen = Make("load", typeof(GUITexture), typeof(LoadingScreen)).guiTexture;
		GameObject button = new GameObject("play", typeof(GUITexture), typeof(clickLoad));
		button.GetComponent<clickLoad>().level = "shop";
		button.transform.position = new Vector3(0.5f, 0.5f, 0);
		button.guiTexture.pixelInset = new Rect(-50, -50, 100, 100);
		button.guiTexture.enabled = true;
		Scene.Frame(0.02f);
		Assert.False(screen.enabled);
		// A touch that ends outside the button loads nothing; one inside does.
		Input.SetTouches(new Touch(TouchPhase.Ended, new Vector2(100, 100)));
		Scene.Frame(0.02f);
		Assert.Equal("", Application.loadedLevelName);
		Input.SetTouches(new Touch(TouchPhase.Ended, new Vector2(480, 320)));
		Scene.Frame(0.02f);
		Assert.Equal("shop", Application.loadedLevelName);
		Assert.True(screen.enabled);
	}

	[Fact]
	public void LevelButtonHidesOnDisappearAndLoadsTheSceneNamedByAppear()
	{
		GameObject load = new GameObject("loading", typeof(GUITexture), typeof(LoadingScreen));
		GameObject button = Make("start", typeof(GUITexture), typeof(clickLoadLevel));
		var start = button.GetComponent<clickLoadLevel>();
		start.loading = load.transform;
		start.scene = "level1";
		button.transform.position = new Vector3(0.5f, 0.5f, 0);
		button.guiTexture.pixelInset = new Rect(-50, -50, 100, 100);
		Input.mousePosition = new Vector3(480, 320, 0);
		Scene.Frame(0.02f);
		button.SendMessage("Disappear");
		// While hidden, a full press and release loads nothing.
		Input.SetMouseButton(1, true);
		Scene.Frame(0.02f);
		Input.SetMouseButton(1, false);
		Scene.Frame(0.02f);
		Assert.False(button.guiTexture.enabled);
		Assert.Equal("", Application.loadedLevelName);
		// Appear names the next scene and shows the button. The press alone loads nothing; the
		// level loads on the frame of the release.
		button.SendMessage("Appear", "level2");
		Input.SetMouseButton(1, true);
		Scene.Frame(0.02f);
		Assert.True(button.guiTexture.enabled);
		Input.SetMouseButton(1, false);
		Scene.Frame(0.02f);
		Assert.Equal("level2", Application.loadedLevelName);
	}

	static GameObject Marker(string level, float z)
	{
		// Markers are tagged target and carry a collider.
		GameObject m = Make("target", typeof(SphereCollider), typeof(mapMarker));
		m.GetComponent<mapMarker>().levelName = level;
		m.transform.position = new Vector3(0, 0, z);
		return m;
	}

	[Fact]
	public void MapAvatarWalksToTheTappedMarkerWhichHandsItsLevelToTheStartButton()
	{
		GameObject home = Marker("level1", 0), next = Marker("level2", 20);
		GameObject avatar = Make("Player", typeof(@goto));
		avatar.GetComponent<@goto>().target = home.transform;
		GameObject cam = Make("MainCamera", typeof(Camera), typeof(mapCamera));
		cam.transform.position = new Vector3(0, 60, -5);
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		GameObject loading = new GameObject("loading", typeof(GUITexture), typeof(LoadingScreen));
		GameObject button = Make("start", typeof(GUITexture), typeof(clickLoadLevel));
		var start = button.GetComponent<clickLoadLevel>();
		start.loading = loading.transform;
		button.transform.position = new Vector3(0.9f, 0.1f, 0);
		button.guiTexture.pixelInset = new Rect(-50, -50, 100, 100);
		Scene.Frame(0.02f);
		// The marker under the avatar hands its level to the button on the first frame.
		Assert.Equal("level1", start.scene);
		// A tap on the marker the avatar stands on changes nothing.
		Input.mousePosition = cam.camera.WorldToScreenPoint(home.transform.position);
		Input.SetMouseButton(1, true);
		Scene.Frame(0.02f);
		Input.SetMouseButton(1, false);
		Scene.Frame(0.02f);
		Assert.True(button.guiTexture.enabled);
		// Hold on the next marker: the start button hides; the avatar waits for the release.
		Input.mousePosition = cam.camera.WorldToScreenPoint(next.transform.position);
		Input.SetMouseButton(1, true);
		Scene.Run(0.5f, 0.02f);
		Assert.False(button.guiTexture.enabled);
		Assert.Equal(0, avatar.transform.position.z);
		Input.SetMouseButton(1, false);
		Scene.Run(3, 0.02f);
		// 12 units in 3 s is 4 per second, so the remaining 8 need 2 s. The extra 0.1 s leaves
		// five frames to spare.
		Assert.Equal(12, avatar.transform.position.z, 2);
		Assert.Equal(2, cam.transform.position.z, 2);
		Assert.Equal("level1", start.scene);
		Scene.Run(2.1f, 0.02f);
		Assert.Equal(20, avatar.transform.position.z);
		Assert.Equal("level2", start.scene);
		Assert.True(button.guiTexture.enabled);
		// The marker is told once on arrival, not again every frame after.
		button.SendMessage("Disappear");
		Scene.Frame(0.02f);
		Assert.False(start.visible);
		button.SendMessage("Appear", "level2");
		// 0.9 and 0.1 of a 960 by 640 screen give (864, 64), the button's centre.
		Input.mousePosition = new Vector3(864, 64, 0);
		Input.SetMouseButton(1, true);
		Scene.Frame(0.02f);
		Input.SetMouseButton(1, false);
		Scene.Frame(0.02f);
		Assert.Equal("level2", Application.loadedLevelName);
		Assert.Empty(Debug.errors);
		Assert.Empty(Debug.exceptions);
	}
}
