#pragma warning disable 109

using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Pause overlay, visible only when paused in game and not during a splash.
/// </summary>
[Serializable]
public class PauseGame : MonoBehaviour
{
	public bool paused;

	public bool inGame;

	public bool splash;

	public PauseGame()
	{
	}

	public virtual void Start()
	{
		GetComponent<GUITexture>().enabled = false;
	}

	public virtual void Pause()
	{
		paused = true;
		if (inGame && paused && !splash)
		{
			GetComponent<GUITexture>().enabled = true;
		}
		else
		{
			GetComponent<GUITexture>().enabled = false;
		}
	}

	public virtual void Resume()
	{
		paused = false;
		// Resume clears splash so the next ordinary pause shows the overlay.
		splash = false;
		GetComponent<GUITexture>().enabled = false;
	}

	public virtual void InGame()
	{
		inGame = true;
		// The first Update pauses before any game starts, so entering a game while paused shows
		// the overlay at once, unless a splash is showing.
		if (paused && !splash)
		{
			GetComponent<GUITexture>().enabled = true;
		}
	}

	public virtual void OutGame()
	{
		inGame = false;
		GetComponent<GUITexture>().enabled = false;
	}

	public virtual void Splash()
	{
		splash = true;
	}

	public virtual void Main()
	{
	}
}
