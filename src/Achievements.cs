/*
 * Tracks fifteen achievement flags, keeps them and two progress counters in PlayerPrefs, and shows
 * a sliding unlock banner. Gameplay code calls the event methods, each of which sets its flag once
 * and calls Achieve. Achieve picks the banner texture and sizes the front and back GUI textures by
 * the screen ratio. Update then slides the banner up and hides it after four seconds. Start loads
 * saved state and Save writes it back; among the event methods only GoTime calls Save itself.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class Achievements : MonoBehaviour {
	/// <summary>
	/// Indexed 0 to 14 by every loop and event method, so it needs at least fifteen entries.
	/// </summary>
	public bool[] achievementsComplete;
	public float[] achievementProgress;
	public bool[] evolutionsUsed;
	public int evolutionsCount;
	public int achievementLevel;
	public int achievementCount;
	public Texture[] fronts;
	public float life;
	public float ratio;
	public bool done;
	public GameObject front;
	public GameObject back;
	
	public void HardReset () {
		for(int i = 0; i < 15; i++)
			achievementsComplete[i] = false;
		// The flags were all just cleared, so both counters are always reset here.
		if(!achievementsComplete[2]) achievementProgress[2] = 0;
		if(!achievementsComplete[4]) achievementProgress[4] = 0;
		Save();
	}
	
	public void Start () {
		// Scales the banner to a 960-pixel reference height; a 480-pixel-high screen gives 0.5 and
		// halves the texture size.
		ratio = Screen.height/960.0f;
		print("AchieveStart");
		for(int i = 0; i < 15; i++)
			achievementsComplete[i] = PlayerPrefs.GetInt("achievementsComplete"+i, 0) == 1;
		if(!achievementsComplete[2]) achievementProgress[2] = PlayerPrefs.GetFloat("achievementsProgress2", 0.0f);
		// This counter is stored as an int, and Save truncates any fraction.
		if(!achievementsComplete[4]) achievementProgress[4] = PlayerPrefs.GetInt("achievementsProgress4", 0);
		print("AchieveEnd");
	}
	
	public void Save () {
		for(int i = 0; i < 15; i++)
			PlayerPrefs.SetInt("achievementsComplete"+i, achievementsComplete[i] ? 1 : 0);
		if(!achievementsComplete[2]) PlayerPrefs.SetFloat("achievementsProgress2", achievementProgress[2]);
		if(!achievementsComplete[4]) PlayerPrefs.SetInt("achievementsProgress4", (int)achievementProgress[4]);
	}
	
	public void TeleportIntoObject () {
		if(!achievementsComplete[0]){
			achievementsComplete[0] = true;
			Achieve(0);
		}
	}
	
	public void EveryUpgrade () {
		if(!achievementsComplete[1]){
			achievementsComplete[1] = true;
			Achieve(1);
		}
	}
	
	public void TeleportTravel (float amount) {
		if(!achievementsComplete[2]){
			achievementProgress[2] += amount;
			// Strictly greater, so a total of exactly 30 does not unlock.
			if(achievementProgress[2] > 30){
				achievementsComplete[2] = true;
				Achieve(2);
			}
		}
	}
	
	public void TrippyDied () {
		if(!achievementsComplete[3]){
			achievementProgress[3] += 1;
			// Save writes no key for this counter, so it only grows within one session.
			if(achievementProgress[3] > 100){
				achievementsComplete[3] = true;
				Achieve(3);
			}
		}
	}
	
	public void SpendGems (int gems) {
		if(!achievementsComplete[4]){
			achievementProgress[4] += gems;
			if(achievementProgress[4] > 50000){
				achievementsComplete[4] = true;
				Achieve(4);
			}
		}
	}
	
	public void WingsNoJumps () {
		if(!achievementsComplete[5]){
			achievementsComplete[5] = true;
			Achieve(5);
		}
	}
	
	public void NoTouch () {
		if(!achievementsComplete[6]){
			achievementsComplete[6] = true;
			Achieve(6);
		}
	}
	
	public void HitAsteroid () {
		if(!achievementsComplete[7]){
			achievementsComplete[7] = true;
			Achieve(7);
		}
		// Achievement 9 can also unlock here, but only while the player's StatsTest reports
		// flying.
		if(!achievementsComplete[9]){
			StatsTest stats = (StatsTest) GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(StatsTest));
			if(stats.flying){
				achievementsComplete[9] = true;
				Achieve(9);
			}
		}
	}
	
	public void EquipWingsAndHalo () {
		if(!achievementsComplete[8]){
			achievementsComplete[8] = true;
			Achieve(8);
		}
	}
	
	public void HitAirAsteroid () {
		if(!achievementsComplete[9]){
			achievementsComplete[9] = true;
			Achieve(9);
		}
	}
	
	public void GoTime (float time) {
		// Each threshold is checked on its own, so one run can unlock several; a time of 250
		// unlocks 13, 12, 11 and 10 but not 14.
		if(time >= 300 && !achievementsComplete[14]){
			achievementsComplete[14] = true;
			Achieve(14);
		}
		if(time >= 240 && !achievementsComplete[13]){
			achievementsComplete[13] = true;
			Achieve(13);
		}
		if(time >= 180 && !achievementsComplete[12]){
			achievementsComplete[12] = true;
			Achieve(12);
		}
		if(time >= 120 && !achievementsComplete[11]){
			achievementsComplete[11] = true;
			Achieve(11);
		}
		if(time >= 60 && !achievementsComplete[10]){
			achievementsComplete[10] = true;
			Achieve(10);
		}
		Save();
	}
	
	public void Achieve (int index) {
		// Restarts the banner; a second unlock during an active banner replaces the texture and
		// resets the timer.
		life = 4.0f;
		done = false;
		front.guiTexture.texture = fronts[index];
		Rect frontInset = front.guiTexture.pixelInset;
		// pixelInset is a struct, so it is copied, edited and assigned back.
		frontInset.width = front.guiTexture.texture.width*ratio;
		front.guiTexture.pixelInset = frontInset;
		frontInset = front.guiTexture.pixelInset;
		frontInset.height = front.guiTexture.texture.height*ratio;
		front.guiTexture.pixelInset = frontInset;
		Rect backInset = back.guiTexture.pixelInset;
		backInset.width = back.guiTexture.texture.width*ratio;
		back.guiTexture.pixelInset = backInset;
		backInset = back.guiTexture.pixelInset;
		backInset.height = back.guiTexture.texture.height*ratio;
		back.guiTexture.pixelInset = backInset;
	}
	
	public void Update () {
		if(!done){
			front.guiTexture.enabled = true;
			back.guiTexture.enabled = true;
			life -= Time.deltaTime;
			// The banner rises to 0.3 of the screen height over the first 0.75 s, then holds; at
			// life 3.5 it sits at 0.2 of the height.
			float posY = Screen.height*0.4f*Mathf.Min(4.0f-life, 0.75f);
			Rect frontInset = front.guiTexture.pixelInset;
			frontInset.y = posY;
			front.guiTexture.pixelInset = frontInset;
			Rect backInset = back.guiTexture.pixelInset;
			backInset.y = posY;
			back.guiTexture.pixelInset = backInset;
			if(life <= 0){
				front.guiTexture.enabled = false;
				back.guiTexture.enabled = false;
				done = true;
			}
		}
	}
}
