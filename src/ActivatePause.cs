/*
 * Central game-state hub that drives its own object and all children through BroadcastMessage. It
 * pauses on the first frame. It times a run while in game and not paused, and announces zone
 * changes at 64 and 128 seconds. On leaving a run it spawns result displays and tells the object
 * tagged achieve to Save. Gem counts live here: totalgems is loaded from PlayerPrefs at Start, and
 * thisGems is set by ThisGems before OutTimeScore shows it.
 */
#pragma warning disable 109

using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ActivatePause : MonoBehaviour
{
	public bool paused;

	public bool ingame;

	public bool firstrun;

	public bool zone1;

	public bool zone2;

	public bool zone3;

	public double time;

	public int totalgems;

	public int thisGems;

	public GameObject victoryTime;

	public GameObject victoryScore;

	public AudioClip[] clip;

	public bool mute;

	public ActivatePause()
	{
	}

	public virtual void Start()
	{
		print("ActivatePauseStart");
		totalgems = PlayerPrefs.GetInt("gems", 0);
		firstrun = true;
		print("ActivatePauseEnd");
		print("QuitOut");
	}

	public virtual void Update()
	{
		// The first frame pauses and broadcasts OutGame, so listeners start outside a run until
		// EnterGame is called.
		if (firstrun)
		{
			StartPause();
			firstrun = false;
			BroadcastMessage("OutGame");
		}
		if (!paused && ingame)
		{
			time += Time.deltaTime;
			// zone2 is only checked once zone1 is set, so StartZone3 always follows StartZone2;
			// both flags clear when a run ends.
			if (!zone1)
			{
				if (time > 64)
				{
					zone1 = true;
					BroadcastMessage("StartZone2");
				}
			}
			else if (!zone2 && time > 128)
			{
				zone2 = true;
				BroadcastMessage("StartZone3");
			}
		}
		// GetKey is true on every frame the key is held, so Pause or Resume is rebroadcast on each
		// of those frames.
		if (Input.GetKey(KeyCode.Space))
		{
			StartPause();
		}
		if (Input.GetKey(KeyCode.P))
		{
			EndPause();
		}
	}

	public virtual void StartPause()
	{
		paused = true;
		BroadcastMessage("Pause");
	}

	public virtual void EndPause()
	{
		paused = false;
		BroadcastMessage("Resume");
	}

	public virtual void EnterGame()
	{
		time = 0;
		ingame = true;
		BroadcastMessage("InGame");
		BroadcastMessage("Resume");
		print("inGAme");
	}

	public virtual void OutOfGame()
	{
		zone1 = false;
		zone2 = false;
		ingame = false;
		// The display is parented before the broadcasts below, so it also receives OutGame and
		// Disable.
		GameObject timeDisplay = (GameObject)UnityEngine.Object.Instantiate(victoryTime, Vector3.zero, Quaternion.identity);
		timeDisplay.transform.parent = transform;
		timeDisplay.SendMessage("SetTime", time);
		BroadcastMessage("OutGame");
		BroadcastMessage("Disable");
		GameObject.FindGameObjectWithTag("achieve").SendMessage("Save");
	}

	public virtual void QuickQuit()
	{
		zone1 = false;
		zone2 = false;
		ingame = false;
		BroadcastMessage("OutGame");
		Camera.mainCamera.SendMessage("Reset");
		BroadcastMessage("QuitOut");
		GameObject.FindGameObjectWithTag("achieve").SendMessage("Save");
	}

	public virtual void OutTimeScore()
	{
		PlayerPrefs.SetInt("Score", thisGems);
		GameObject scoreDisplay = (GameObject)UnityEngine.Object.Instantiate(victoryScore, Vector3.zero, Quaternion.identity);
		scoreDisplay.transform.parent = transform;
		scoreDisplay.SendMessage("SetScore", thisGems);
		scoreDisplay.SendMessage("GoNow");
		BroadcastMessage("Disable");
		GameObject.FindGameObjectWithTag("level").SendMessage("SetGems", totalgems);
		GameObject.FindGameObjectWithTag("achieve").SendMessage("Save");
	}

	/// <summary>
	/// Clears the zone flags and cycles listeners through Disable and Enable, then waits 0.1
	/// seconds before EnterGame zeroes the timer and resumes.
	/// </summary>
	public virtual IEnumerator Reset()
	{
		zone1 = false;
		zone2 = false;
		ingame = false;
		BroadcastMessage("OutGame");
		BroadcastMessage("Disable");
		BroadcastMessage("Enable");
		yield return new WaitForSeconds(0.1f);
		EnterGame();
	}

	public virtual void AddGems(int amt)
	{
		totalgems += amt;
	}

	/// <summary>
	/// Unlike AddGems, this pushes the new total to the level object and has the Player refresh its
	/// display.
	/// </summary>
	public virtual void RemoveGems(int amt)
	{
		totalgems -= amt;
		GameObject.FindGameObjectWithTag("level").SendMessage("SetGems", totalgems);
		GameObject.FindGameObjectWithTag("Player").SendMessage("UpdateTotal");
	}

	public virtual void ThisGems(int amt)
	{
		thisGems = amt;
	}

	public virtual void NewScreen()
	{
		BroadcastMessage("Disable");
	}

	public virtual void Click()
	{
		// clip needs at least two entries and this object needs an AudioSource; Click plays entry
		// 0 and Click2 plays entry 1.
		if (!mute)
		{
			GetComponent<AudioSource>().PlayOneShot(clip[0]);
		}
	}

	public virtual void Click2()
	{
		if (!mute)
		{
			GetComponent<AudioSource>().PlayOneShot(clip[1]);
		}
	}

	public virtual void Mute()
	{
		mute = true;
	}

	public virtual void UnMute()
	{
		mute = false;
	}

	public virtual void Main()
	{
	}
}
