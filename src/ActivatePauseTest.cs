/*
 * Game-state hub like ActivatePause, but it also calls its helpers directly through inspector
 * references. While in game and unpaused it advances time, switches the chunk loader to zone 2 at
 * 45 seconds and zone 3 at 105, fires timed goals, and boosts Player speed every 30 seconds.
 * EnterGame must run before those thresholds are reached, since it looks up chunkSys by the chunk
 * tag. OutOfGame, QuickQuit and Reset re-arm the per-run flags and reset speed to 1.
 */
#pragma warning disable 109

using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ActivatePauseTest : MonoBehaviour
{
	public storeLevel gemHolder;

	public Achievements achs;

	public DynamicAchievements goals;

	public bool paused;

	public bool ingame;

	public bool firstrun;

	public bool zone1;

	public bool zone2;

	public bool zone3;

	public double time;

	public int speed;

	public int totalgems;

	public int thisGems;

	public TitleScreenController titleScreen;

	public FinishController finishScreen;

	public bool desert;

	public bool endworld;

	public AudioClip[] clip;

	public bool mute;

	public GameObject timeObj;

	public GameObject scoreObj;

	public ChunkPartLoader chunkSys;

	public bool iphone4;

	public ActivatePauseTest()
	{
		desert = true;
		endworld = true;
	}

	public virtual void Start()
	{
		totalgems = PlayerPrefs.GetInt("gems", 0);
		firstrun = true;
		speed = 1;
	}

	public virtual void Update()
	{
		if (firstrun)
		{
			StartPause();
			firstrun = false;
			BroadcastMessage("OutGame");
		}
		if (!paused)
		{
			if (ingame)
			{
				time += Time.deltaTime;
				if (!zone1)
				{
					if (time > 45.0f)
					{
						zone1 = true;
						chunkSys.Zone2();
					}
				}
				else if (!zone2)
				{
					// SixtySeconds is called on every frame between 60 and 105 seconds once zone 1
					// is reached, not just once; ThreeMins is likewise called on every frame after
					// 180 seconds in zone 3.
					if (time > 60)
					{
						goals.SixtySeconds();
					}
					if (time > 105.0f)
					{
						zone2 = true;
						chunkSys.Zone3();
					}
				}
				else if (time > 180)
				{
					goals.ThreeMins();
				}
				// This advances one step per frame. At 30.1 seconds, 30.1/30 ≈ 1.003 exceeds speed
				// 1, so speed becomes 2 and the Player's StatsTest gets two SpeedBoost calls; the
				// next step waits until time passes 60.
				if (time / 30 > speed)
				{
					speed++;
					((StatsTest)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(StatsTest))).SpeedBoost();
					((StatsTest)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(StatsTest))).SpeedBoost();
				}
			}
		}
		if (Input.GetKey(KeyCode.Space))
		{
			StartPause();
		}
		if (Input.GetKey(KeyCode.P))
		{
			EndPause();
		}
		// Holding Q calls EndGameStuff on every frame the key is down.
		if (Input.GetKey(KeyCode.Q))
		{
			goals.EndGameStuff();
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

	public virtual void TelSplash()
	{
		// Splash is broadcast before StartPause, so PauseGame listeners already have splash set
		// when Pause arrives and keep their overlay hidden.
		BroadcastMessage("SplashTeleport");
		BroadcastMessage("Splash");
		StartPause();
	}

	public virtual void fliSplash()
	{
		BroadcastMessage("SplashFly");
		BroadcastMessage("Splash");
		StartPause();
	}

	public virtual void EnterGame()
	{
		time = 0;
		ingame = true;
		BroadcastMessage("InGame");
		BroadcastMessage("Resume");
		chunkSys = (ChunkPartLoader)GameObject.FindGameObjectWithTag("chunk").GetComponent(typeof(ChunkPartLoader));
	}

	public virtual void Desert()
	{
		// Acts only while in zone 2 and once per run. OutOfGame, QuickQuit and Reset re-arm
		// desert and endworld.
		if (zone1 && !zone2 && desert)
		{
			BroadcastMessage("StartZone2");
			goals.Desert();
			desert = false;
		}
	}

	public virtual void EndWorld()
	{
		if (endworld)
		{
			BroadcastMessage("StartZone3");
			goals.EndWorld();
			endworld = false;
		}
	}

	public virtual void OutOfGame()
	{
		desert = true;
		endworld = true;
		zone1 = false;
		zone2 = false;
		speed = 1;
		ingame = false;
		// DontRequireReceiver lets these go out even when no child handles SetTime or SetScore;
		// time is passed as a float and is not reset until the next EnterGame.
		BroadcastMessage("SetTime", (float)time, SendMessageOptions.DontRequireReceiver);
		BroadcastMessage("SetScore", thisGems, SendMessageOptions.DontRequireReceiver);
		BroadcastMessage("OutGame");
		achs.GoTime((float)time);
		titleScreen.Disable();
		finishScreen.VictoryStart();
		// OutTimeScore broadcasts Disable and hands totalgems to gemHolder.
		OutTimeScore();
		Camera.mainCamera.SendMessage("OutGame", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void QuickQuit()
	{
		speed = 1;
		endworld = true;
		desert = true;
		zone1 = false;
		zone2 = false;
		ingame = false;
		BroadcastMessage("OutGame");
		Camera.mainCamera.SendMessage("Reset");
		Camera.mainCamera.SendMessage("OutGame", SendMessageOptions.DontRequireReceiver);
		achs.Save();
		titleScreen.Disable();
		titleScreen.Enable();
	}

	public virtual void OutTimeScore()
	{
		BroadcastMessage("Disable");
		gemHolder.SetGems(totalgems);
	}

	public virtual void KillScreen()
	{
		print("KillScreen");
	}

	public virtual IEnumerator Reset()
	{
		zone1 = false;
		zone2 = false;
		speed = 1;
		ingame = false;
		BroadcastMessage("OutGame");
		BroadcastMessage("Disable");
		BroadcastMessage("Enable");
		desert = true;
		endworld = true;
		yield return new WaitForSeconds(0.1f);
		EnterGame();
		// EnterGame broadcasts Resume but leaves paused set, so EndPause is needed here for the
		// timer in Update to run.
		EndPause();
	}

	public virtual void AddGems(int amt)
	{
		totalgems += amt;
	}

	public virtual void RemoveGems(int amt)
	{
		totalgems -= amt;
		gemHolder.SetGems(totalgems);
		GameObject.FindGameObjectWithTag("Player").SendMessage("UpdateTotal");
		// Also reports the spent amount to achs.
		achs.SpendGems(amt);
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
		print("click");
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

	public new virtual void OnApplicationPause()
	{
		// Pausing the application goes through StartPause, so the timer stops and Pause reaches
		// all children.
		StartPause();
	}

	public virtual void DisableAll()
	{
		titleScreen.Disable();
	}

	public virtual void KillForLoader()
	{
	}

	public virtual void EnableMain()
	{
		titleScreen.Enable();
	}

	/// <summary>
	/// Wipes progress: achievements, goals, the finish screen and stored gems are cleared. The
	/// boughtEvo0 to boughtEvo4 keys are set to 0, equipsEvo0 and equipsEvo1 are set to 5, and then
	/// both in-memory gem counts are zeroed.
	/// </summary>
	public virtual void HardReset()
	{
		achs.HardReset();
		goals.HardReset();
		gemHolder.SetGems(0);
		finishScreen.HardReset();
		PlayerPrefs.SetInt("boughtEvo0", 0);
		PlayerPrefs.SetInt("boughtEvo1", 0);
		PlayerPrefs.SetInt("boughtEvo2", 0);
		PlayerPrefs.SetInt("boughtEvo3", 0);
		PlayerPrefs.SetInt("boughtEvo4", 0);
		PlayerPrefs.SetInt("equipsEvo0", 5);
		PlayerPrefs.SetInt("equipsEvo1", 5);
		thisGems = 0;
		totalgems = 0;
	}

	public virtual void Main()
	{
	}
}
