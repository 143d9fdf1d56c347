/*
 * Plays one clip per zone. Update sets the volume by whether the player stats report a cave, so
 * stats must be assigned before the game starts. When a clip finishes, Update replays the current
 * zone's clip through StartZone.
 */
using UnityEngine;

public class musicTest : MonoBehaviour {
	public AudioClip musicMenu;
	public AudioClip musicZone1;
	public AudioClip musicZone2;
	public AudioClip musicZone3;
	public bool game;
	public Transform player;
	public bool pause;
	public int zone;
	public StatsTest stats;

	
	/// <summary>
	/// In game and not paused, the volume is half in a cave and full outside it; while paused the
	/// volume set by Pause stays.
	/// </summary>
	void Update(){
		if(game){
			if(!pause){
				if(stats.cave){
					audio.volume = 0.5f;
				}
				else {
					audio.volume = 1;
				}
			}
		}
		else {
			audio.volume = 1;
		}
		// Zone 1 calls StartZone1; zone is changed only by InGame, OutGame and StartZone1 to 3.
		if(!audio.isPlaying)
			SendMessage("StartZone" + zone);
	}
	
	public void MuteMusic(){
		audio.mute = true;
	}
	
	public void UnMusic(){
		audio.mute = false;
	}
	
	/// <summary>
	/// OutGame sets zone to 0 and clears game, so Update then keeps the volume at 1.
	/// </summary>
	public void OutGame(){
		zone = 0;
		audio.Stop();
		audio.clip = musicMenu;
		audio.Play();
		game = false;
	}
	
	/// <summary>
	/// InGame always restarts at zone 1 and sets game, which turns on the cave-based volume.
	/// </summary>
	public void InGame(){
		zone = 1;
		audio.Stop();
		audio.clip = musicZone1;
		audio.Play();
		game = true;
	}
	
	/// <summary>
	/// This replays the menu clip without setting zone.
	/// </summary>
	public void StartZone0(){
		audio.Stop();
		audio.clip = musicMenu;
		audio.Play();
	}
	
	public void StartZone1(){
		zone = 1;
		audio.Stop();
		audio.clip = musicZone1;
		audio.Play();
	}
	
	public void StartZone2(){
		zone = 2;
		audio.Stop();
		audio.clip = musicZone2;
		audio.Play();
	}
	
	public void StartZone3(){
		zone = 3;
		audio.Stop();
		audio.clip = musicZone3;
		audio.Play();
	}
	
	/// <summary>
	/// Pause holds the volume at 0.25 until Resume restores it to 1.
	/// </summary>
	public void Pause(){
		audio.volume = 0.25f;
		pause = true;
	}
	
	public void Resume(){
		audio.volume = 1;
		pause = false;
	}
}
