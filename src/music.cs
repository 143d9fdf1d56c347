/*
 * Plays the menu or zone music from clip arrays. Update sets the volume from the player's hitTime
 * in game and to full outside it. When a clip ends, Update restarts the current zone through
 * SendMessage("StartZone"+zone). Zones 0 to 2 always use the first clip of their array.
 */
using UnityEngine;

public class music : MonoBehaviour {
	public AudioClip[] musicMenu;
	public AudioClip[] musicZone1;
	public AudioClip[] musicZone2;
	public AudioClip[] musicZone3;
	public bool game;
	public Transform player;
	public bool pause;
	public int zone;

	void Update(){
		if(game){
			if(!pause){
				Stats stats = (Stats)player.GetComponent(typeof(Stats));
				// Example: hitTime 2 gives a volume of 0.6; hitTime 5 gives 0. This is skipped
				// while paused, so the 0.25 set by Pause stays.
				audio.volume = (5 - stats.hitTime)/5f;
			}
		}
		else {
			audio.volume = 1;
		}
		if(!audio.isPlaying)
		SendMessage("StartZone" + zone);
	}

	public void MuteMusic(){
		audio.mute = true;
	}

	public void UnMusic(){
		audio.mute = false;
	}

	public void OutGame(){
		zone = 0;
		audio.Stop();
		audio.clip = musicMenu[0];
		audio.Play();
		game = false;
	}

	/// <summary>
	/// InGame resets to zone 1 and sets game, so Update starts scaling the volume by hitTime.
	/// </summary>
	public void InGame(){
		zone = 1;
		audio.Stop();
		audio.clip = musicZone1[0];
		audio.Play();
		game = true;
	}

	public void StartZone0(){
		audio.Stop();
		audio.clip = musicMenu[0];
		audio.Play();
	}

	public void StartZone1(){
		zone = 1;
		audio.Stop();
		audio.clip = musicZone1[0];
		audio.Play();
	}

	public void StartZone2(){
		zone = 2;
		audio.Stop();
		audio.clip = musicZone2[0];
		audio.Play();
	}
	
	/// <summary>
	/// Random.Range(0,2) gives 0 or 1, so musicZone3 needs at least two clips.
	/// </summary>
	public void StartZone3(){
		zone = 3;
		audio.Stop();
		audio.clip = musicZone3[Random.Range(0,2)];
		audio.Play();
	}

	public void Pause(){
		audio.volume = 0.25f;
		pause = true;
	}
	
	public void Resume(){
		audio.volume = 1;
		pause = false;
	}
}
