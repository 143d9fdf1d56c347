using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Base of every test: an empty scene and fresh PlayerPrefs, as the engine's state is static.</summary>
public abstract class TestScene
{
	protected TestScene()
	{
		Scene.Clear();
		Debug.echo = false;
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		UnityEngine.Random.seed = 1;
	}

	/// <summary>A scene object with the given tag and components.</summary>
	protected static GameObject Make(string tag, params Type[] components)
	{
		var go = new GameObject(tag, components);
		go.tag = tag;
		return go;
	}

	/// <summary>A prefab: an asset that Instantiate copies into the scene.</summary>
	public static GameObject Prefab(params Type[] components)
	{
		return Scene.Prefab(new GameObject("prefab", components));
	}

	protected static AudioSource Sound() { return new GameObject("sound", typeof(AudioSource)).audio; }

	/// <summary>A release of the right mouse button (the touch stand-in) at x, y.</summary>
	protected static void Tap(float x, float y)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Input.SetMouseButton(1, true);
		Scene.Frame(0.02f);
		Input.SetMouseButton(1, false);
		Scene.Frame(0.02f);
	}
}
