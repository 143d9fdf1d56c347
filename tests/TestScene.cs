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
}
