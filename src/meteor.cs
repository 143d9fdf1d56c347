/*
 * Drops straight down while shower is on and it has not impacted, plays audio once below y 90 and
 * impacts below -60. After an impact it sinks toward -100 for impactTime seconds, then Live
 * broadcasts Revive, which respawns it ahead of the player. This loop repeats until Stop clears
 * shower.
 */
using UnityEngine;

public class meteor : MonoBehaviour {
	public bool impact;
	public float asteroidSpeed;
	public int height;
	public bool assigned;
	public bool revived;
	public bool muted;
	public bool sounded;
	public bool paused;
	public bool ingame = true;
	public bool shower;
	public float impactTime;
	public Transform player;
	
	public void Start(){
		player =GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	public void Update () {
		if(!paused && ingame){
			if((!impact && shower)){
				revived = false;
				Vector3 pos = transform.position;
				Vector3 target = transform.position;
				target.y = -70;
				
				transform.position = Vector3.MoveTowards(pos,target,Time.deltaTime*asteroidSpeed);
				// With the else-if chain, the frame that plays the sound skips the impact check.
				if(!sounded && transform.position.y <= 90){
					if(!muted)
						audio.Play();
					sounded = true;
				}
				else if(transform.position.y <= -60)
				{
						Impact();
				}
				else{
					impact = false;
				}
			}
			// The impact phase runs even without shower, and Stop ends it by clearing impact.
			if(impact){
				Vector3 pos = transform.position;
				Vector3 target = transform.position;
				target.y = -100;
				transform.position = Vector3.MoveTowards(pos,target,Time.deltaTime*asteroidSpeed);
				
				impactTime = impactTime - Time.deltaTime;
				if(impactTime <= 0)
					Live();
			}
		}
	}
	
	public void Live(){
		BroadcastMessage("Revive");
	}
	
	public void Pause(){
		paused = true;
	}
	
	public void Resume(){
		paused = false;
	}

	public void Impact(){
		impact = true;
		Camera.mainCamera.transform.SendMessage("TinyShake");
		BroadcastMessage("CollisionDetected", true, SendMessageOptions.DontRequireReceiver);
		// This gives one second of sinking before Live respawns the meteor.
		impactTime = 1.0f;
		SendMessage("Disable");
	}

	public void Revive(){
		impact = false;
		revived = true;
		sounded = false;
		Stats sp = (Stats)GetComponent(typeof(Stats));
		// The new z is 1320 to 2000 past the player, and x falls between -60 and 60.
		transform.position = new Vector3(UnityEngine.Random.Range(-60f, 60f), transform.position.y, player.position.z + 400*Random.Range(3.3f, 5f));
		// A second, separate draw sets the height: height 100 gives 330 to 500.
		float startHeight = height * Random.Range(3.3f, 5f);
		transform.position = new Vector3(transform.position.x, startHeight, transform.position.z);
	}
	
	public void Revive(int dist){
		print ("revived");
		impact = false;
		revived = true;
		sounded = false;
		// This overload sets y to height and keeps x and z.
		transform.position = new Vector3(transform.position.x, height, transform.position.z);
	}

	public void Mute(){
		muted = true;
	}
	
	public void UnMute(){
		muted = false;
	}
	
	public void ShowerStart(){
		shower = true;
		Revive();
	}
	
	/// <summary>
	/// Pushing z to -6000 moves it out of play; Update then stops moving it because shower and
	/// impact are false.
	/// </summary>
	public void Stop(){
		shower = false;
		impact = false;
		transform.position = transform.position = new Vector3(transform.position.x, transform.position.y, -6000);
	}
}
