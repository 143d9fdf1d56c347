/*
 * Plays an ambient clip chosen at random from the array for the current zone, and swaps clips at
 * random intervals. The other methods only mute, quieten or set the zone; the next clip change
 * picks up the new zone.
 */
using UnityEngine;

public class Ambient : MonoBehaviour {

	public AudioClip[] track1;
	public AudioClip[] track2;
	public AudioClip[] track3;

	public float wait;
	public float count;
	public int zone;

	public StatsTest stats;

	public void Start () {
	}

	public void Update () {
		count += Time.deltaTime;
		
		if( count > wait){
			float code = Random.Range(0f, 1.0f);
			ChangeTrack( Mathf.FloorToInt( code * 3 ) );
			// One random draw sets both the clip and the wait: code 0.5 picks index 1 and waits 14
			// seconds, so waits range from 8 to 20 seconds.
			wait = code * 12 + 8;
			count = 0;
		}
	}

	public void EnableAmbient () {
		audio.mute = false;
	}

	public void DisableAmbient () {
		audio.mute = true;
	}

	/// <summary>
	/// If zone is not 1, 2 or 3, the previous clip is kept and simply restarted.
	/// </summary>
	public void ChangeTrack (int track) {
		audio.Stop();
		
		if( zone == 1 )
			audio.clip = track1[track];
		if( zone == 2 )
			audio.clip = track2[track];
		if( zone == 3 )
			audio.clip = track3[track];
		
		audio.Play();
	}

	public void InGame () {
		zone = 1;
	}

	public void OutGame () {
		zone = 1;
	}

	public void StartZone2 () {
		zone = 2;
	}

	public void StartZone3 () {
		zone = 3;
	}

	public void Pause () {
		audio.volume = 0.25f;
	}

	public void Resume () {
		audio.volume = 1;
	}
}
