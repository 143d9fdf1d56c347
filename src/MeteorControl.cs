/*
 * Runs a fixed pool of falling meteors. Start creates an impact, a shadow and a tail for each slot
 * of roidTails, and heights, airborn and sounded are indexed by the same slot. Update runs only
 * while game is set and paused is not; it lowers every slot's height and lands a slot when its
 * height crosses zero. ShowerStart only sets launch, so the launch happens on the next running
 * Update, which passes the player's z to Launch.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MeteorControl : MonoBehaviour {
	public MeteorImpact[] roidImpacts;
	public RoidShadow[] roidShadows;
	public MeteorTail[] roidTails;
	public float[] heights;
	public bool[] airborn;
	public bool[] sounded;
	
	public GameObject MeteoroidImpact;
	public GameObject MeteoroidShadow;
	public GameObject MeteoroidTail;
	public Transform player;
	public float metSpeed;
	public float postSpeed = 5000;
	public bool launch;
	public StatsTest tripSpeed;
	public bool mute;
	public bool paused;
	public bool game;
	public int zone;
	
	public DynamicAchievements dyn;
	public ActivatePauseTest glob;
	
	public void Start(){
		dyn = (DynamicAchievements)GameObject.FindGameObjectWithTag("dynAch").GetComponent(typeof(DynamicAchievements));
		glob = (ActivatePauseTest)GameObject.FindGameObjectWithTag("pause").GetComponent(typeof(ActivatePauseTest));
		transform.parent = glob.transform;
		player = GameObject.FindGameObjectWithTag("Player").transform;
		tripSpeed = (StatsTest)player.GetComponent(typeof(StatsTest));
		int k = 0;
		Vector3 pos = Vector3.zero;
		pos.z = -10000;
		// The loop count comes from roidTails, so roidImpacts, roidShadows, heights, airborn and
		// sounded must each be at least as long.
		for( k = 0; k < roidTails.Length; k++){
			GameObject impact = (GameObject)Instantiate(MeteoroidImpact, Vector3.zero, Quaternion.identity);
			impact.transform.parent = transform;
			roidImpacts[k] = (MeteorImpact)impact.GetComponent(typeof(MeteorImpact));
			
			GameObject shadow = (GameObject)Instantiate(MeteoroidShadow, Vector3.zero, Quaternion.identity);
			shadow.transform.parent = transform;
			roidShadows[k] = (RoidShadow)shadow.GetComponent(typeof(RoidShadow));
			
			GameObject tail = (GameObject)Instantiate(MeteoroidTail, Vector3.zero, Quaternion.identity);
			tail.transform.parent = transform;
			roidTails[k] = (MeteorTail)tail.GetComponent(typeof(MeteorTail));
			
			
		}
		transform.position = transform.position = new Vector3(transform.position.x, transform.position.y, -6000);

	}

	public void Update () {
		if(game && !paused){
			int k = 0;
			for( k = 0; k < roidTails.Length; k++){
				// Airborne slots fall at metSpeed; landed slots keep dropping at postSpeed, and
				// only their tail still receives the height.
				heights[k] = heights[k] - (airborn[k] ? metSpeed : postSpeed)*Time.deltaTime;
				roidTails[k].SetHeight(heights[k]);
				if(airborn[k]){
					roidShadows[k].SetHeight(heights[k]);
					// Plays once per launch when the height drops below 300, and checks the pause
					// object's mute flag.
					if(!sounded[k] && (heights[k] < 300) && !glob.mute){
						audio.PlayOneShot(audio.clip);
						sounded[k] = true;
					}
					// A landing fires the impact and shadow effects and counts one strike on the
					// achievements object.
					if(heights[k] < 0){
						airborn[k] = false;
						roidImpacts[k].Impact();
						roidShadows[k].Impact();
dyn.RiteStrike();
					}
				}
			}
			if(launch){
				launch = false;
				Launch((int)player.position.z);
			}
		}
	}
	
	public void Launch(int dist){
		int k = 0;
		for( k = 0; k < roidTails.Length; k++){
			// Slots still in the air keep their current fall, so a launch only refills landed or
			// unused slots.
			if(airborn[k]) continue;
			List<int> loc = new List<int>();
			loc.Add(UnityEngine.Random.Range(-200, 200));
				loc.Add(0);
			// The target lies 200 to 1800 units past dist, with x between -200 and 200.
			loc.Add(dist + UnityEngine.Random.Range(200, 1800));
			
			int targetZ = loc[2];
			sounded[k] = false;
			airborn[k] = true;
			float gap = Mathf.Abs(targetZ - player.position.z);
			// Example: a gap of 1200, speed 100 and a factor of 1.2 give fallTime 10, so the
			// meteor starts at 10*metSpeed and lands after 10 running seconds.
			float fallTime = gap / (tripSpeed.speed * UnityEngine.Random.Range(0.98f, 1.8f));
			heights[k] = fallTime * metSpeed;
			roidTails[k].SetLoc(loc);
			roidShadows[k].SetLoc(loc);
			roidImpacts[k].SetLoc(loc);
			roidImpacts[k].SetZone(zone);
		}
	}
	
	public void SetZone(int newZone){
		zone = newZone;
	}

	public void ShowerStart(){
		launch = true;
	}

	public void KillLoader(){
		Destroy(gameObject);
	}

	public void Pause(){
		paused = true;
	}
	
	public void Resume(){
		paused = false;
	}
	
	public void InGame(){
		game = true;
	}
	
	public void OutGame(){
		game = false;
	}
}
