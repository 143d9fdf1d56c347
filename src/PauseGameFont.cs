#pragma warning disable 109

using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Text version of the pause overlay. It is visible only when paused in game and not during a
/// splash.
/// </summary>
[Serializable]
public class PauseGameFont : MonoBehaviour
{
	public bool paused;

	public bool inGame;

	public bool splash;

	public PauseGameFont()
	{
	}

	public virtual void Start()
	{
		GetComponent<GUIText>().enabled = false;
	}

	public virtual void Pause()
	{
		paused = true;
		if (inGame && paused && !splash)
		{
			GetComponent<GUIText>().enabled = true;
		}
		else
		{
			GetComponent<GUIText>().enabled = false;
		}
	}

	public virtual void Resume()
	{
		paused = false;
		// Resume clears splash so the next ordinary pause shows the text.
		splash = false;
		GetComponent<GUIText>().enabled = false;
	}

	public virtual void InGame()
	{
		inGame = true;
		// The first Update pauses before any game starts, so entering a game while paused shows
		// the text at once, unless a splash is showing.
		if (paused && !splash)
		{
			GetComponent<GUIText>().enabled = true;
		}
	}

	public virtual void OutGame()
	{
		inGame = false;
		GetComponent<GUIText>().enabled = false;
	}

	public virtual void Splash()
	{
		splash = true;
	}

	public virtual void Main()
	{
	}
}
