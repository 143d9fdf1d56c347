/*
 * Moves the asteroid toward its parent with a speed that keeps growing, plays a sound once and
 * impacts at y 0. Assign makes the parent the target and is needed before it moves. Revive or
 * Explosive lift it back up, and an impact resets the speed to 100 and notifies children, the
 * parent and the camera. A player touch before impact reports HitAsteroid.
 */
using UnityEngine;

public class asteroid : MonoBehaviour {
	public bool impact;
	public Transform shadow;
	public float asteroidSpeed;
	public int height;
	public bool assigned;
	public bool revived;
	public bool muted;
	public bool sounded;
	public bool paused;
	public bool ingame = true;
	public AudioClip asteroidSound;

	void Start () {
	}

	void Update () {
		if(!paused && ingame)
			if((!impact && assigned) || revived){
				revived = false;
				Vector3 pos = transform.position;
				Vector3 target = shadow.transform.position;
				
				// The speed grows by itself times deltaTime, which compounds to about e per
				// second: 100 becomes roughly 272 after one second.
				asteroidSpeed = asteroidSpeed + (asteroidSpeed * 1 * Time.deltaTime);
				transform.position = Vector3.MoveTowards(pos,target,Time.deltaTime*asteroidSpeed);
				// On the frame the sound triggers, the return skips the impact check until the
				// next frame.
				if(!sounded)
				if(transform.position.y <= 90){
					if(!muted)
						audio.PlayOneShot(asteroidSound);
					sounded = true;
                    return;
				}
				if(transform.position.y <= 0)
					Impact();
				else 
					impact = false;
			}
	}
	
	public void Pause(){
		paused = true;
	}
	
	public void Resume(){
		paused = false;
	}

	public void Impact(){
		asteroidSpeed = 100;
		impact = true;
		BroadcastMessage("CollisionDetected", false, SendMessageOptions.DontRequireReceiver);
		shadow.SendMessage("Impact");
		Camera.mainCamera.transform.SendMessage("SmallShake");
	}

	public void Revive(){
		asteroidSpeed = 100;
		impact = false;
		revived = true;
		sounded = false;
		Stats sp = (Stats)GetComponent(typeof(Stats));
		// Height 400 gives a new y between 380 and 420; x and z are kept.
		transform.position = new Vector3(transform.position.x, height * Random.Range(0.95f, 1.05f), transform.position.z);
	}
	
	public void Revive(int dist){
		asteroidSpeed = 100;
		print ("revived");
		impact = false;
		revived = true;
		sounded = false;
		transform.position = new Vector3(transform.position.x, height * Random.Range(0.95f, 1.05f), transform.position.z);
	}

	public void Assign(){
		assigned = true;
		shadow = transform.parent;
	}
	
	public void Mute(){
		muted = true;
	}
	
	public void UnMute(){
		muted = false;
	}
	
	public void InGame(){
		asteroidSpeed = 100;
		ingame = true;
	}
	
	/// <summary>
	/// Reset first through Revive, then the height is overwritten with startHeight.
	/// </summary>
	public void Explosive(int startHeight){
		BroadcastMessage("Revive");
		transform.position = new Vector3(transform.position.x, startHeight, transform.position.z);
	}
	
	public void OutGame(){
		ingame = false;
	}
	
	public void OnTriggerEnter(Collider other) {
		// A hit counts only while the asteroid has not impacted.
		if(other.tag == "Player"){
		if(!impact)
		GameObject.FindGameObjectWithTag("achieve").SendMessage("HitAsteroid");
		}
	}
}
