using UnityEngine;

public class PlaySound : MonoBehaviour {
	
	public bool mute;
	
	//play sound effects that are triggered by the mouse
	public void PlayThisSound() {
		if (!mute) {
			// Stopping first restarts a sound that is already playing instead of letting it run
			// on.
			audio.Stop();
			audio.Play();
		}
	}
	
	//from mute and unmute
	public void Mute() {
		mute = true;
	}
	
	public void UnMute() {
		mute = false;
	}
}
