using UnityEngine;

public class SuspenseMeteors : MonoBehaviour {
	
	//this generates random meteor-sounds with lots of included randomness
	//to prevent the player from troating atop any of the altars to avoid the
	//meteors
	public float gap;//distance between things
	public float countDown;
	public bool shake;
	public bool ingame;
	
		//we need these
		public bool mute;
		public bool paused;
	
	public void Update() {
		
		// While paused or out of game both timers freeze, so the next meteor waits.
		if (ingame && !paused) {
			//if gap is zero, set new gap
			if (gap <= 0) {
				if (!mute) audio.Play();
				// Adding rather than assigning keeps any overshoot, so the next rumble comes 2 to
				// 5 seconds after this one was due.
				gap += Random.Range(2f,5f);
				//hides shake
				shake = false;
				// Resetting the count here means the camera shakes half a second after each rumble
				// starts, once per rumble.
				countDown = 0;
			}
			//once the sound has played for half a second, start the shake
			if (countDown > 0.5f && !shake) {
				//set shake and shake the camera
				shake = true;
				Camera.mainCamera.transform.SendMessage("Shake");
			}
			//increment time
			countDown += Time.deltaTime;
			gap -= Time.deltaTime;
		}
	}
	
	public void Pause() {
		paused = true;
	}
	
	public void Resume() {
		paused = false;
	}
	
	//begin meteor attacks
	public void InGame() {
		ingame = true;
	}
	
	//end meteor attacks
	public void OutGame() {
		ingame = false;
	}
	
	public void Mute() {
		mute = true;
	}
	
	public void UnMute() {
		mute = false;
	}
}
