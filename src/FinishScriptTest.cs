/*
 * Shows the time screen as a reusable, mutable panel that drops in and bounces. GoTime enables it
 * and sets inset y to 320 to start the fall. The same fall and two-contact settling as the
 * bouncing score panel leads to "Appear" and the loop sound. The best-time insertion, PlayerPrefs
 * save and "MakeTime" messages then run once, and the time counts up. Remove starts the score
 * panel with "GoNow" and broadcasts StopNow. StopNow hides this panel, clears its counters and
 * digit textures, and re-arms firstTime so the next run records again.
 */
using UnityEngine;

public class FinishScriptTest : MonoBehaviour
{
	public Texture[] textures;
	public bool inGame;
	public Texture blank;
	public GameObject[] times;
	public float time;
	public float countTime;
	public GameObject score;
	public bool inPlace;
	public bool start;
	public float textureCount;
	public float timeHolder;
	public float[] besttimes;
	public GameObject high;
	public bool countDownComplete;
	public bool firstTime;
	public GameObject[] displayTimes;
	public GameObject land;
	public GameObject loop;
	public GameObject finish;
	public bool finished;
	public bool landed;
	public float downspeed;
	public bool bounced;
	public bool bouncedAgain;
	public float ratio;
	public bool mute;
	
	public void Start(){
		// For example, a 640-pixel-high screen gives 0.5, which halves each step of the fall.
		ratio = 320.0f/Screen.height;
		firstTime = true;
		inPlace = false;
		textureCount = 0;
		finished = false;
		landed = false;
		
		besttimes[0] = PlayerPrefs.GetFloat("BestTime1", 0);
		besttimes[1] = PlayerPrefs.GetFloat("BestTime2", 0);
		besttimes[2] = PlayerPrefs.GetFloat("BestTime3", 0);
	}
	
	public void Update() {
		if (start) {
			if (!inPlace) {
				if (!bouncedAgain) {
					Rect inset = guiTexture.pixelInset;
					inset.y = guiTexture.pixelInset.y - (downspeed)*Time.deltaTime*ratio;
					guiTexture.pixelInset = inset;
					downspeed += 6000*Time.deltaTime;
					if (guiTexture.pixelInset.y < 0) {
						if(!mute) land.audio.Play();
						if (!bounced) {
							bounced = true;
							// Sends the panel back up at 500; y set to 1 keeps the next frame's
							// contact check from firing immediately.
							downspeed = -500;
							inset = guiTexture.pixelInset;
							inset.y = 1;
							guiTexture.pixelInset = inset;
						} else {
							bouncedAgain = true;
							inset = guiTexture.pixelInset;
							inset.y = 0;
							guiTexture.pixelInset = inset;
						}
					}
				} else {
					inPlace = true;
					BroadcastMessage("Appear");
					if(!mute) loop.transform.audio.Play();
				}
			}else{
				// firstTime keeps the table update and save to the first settled frame, not every
				// frame; StopNow sets it true again.
				if(firstTime){
					firstTime = false;
					timeHolder = time;
					
					float timeIn = 0;
					// Larger times rank higher: a time beating slot 0 shows the high marker, and
					// each displaced value moves down one slot, with the last value dropped.
					if(timeHolder > besttimes[0]){
						high.guiTexture.enabled = true;
						timeIn = besttimes[0];
						besttimes[0] = timeHolder;
						timeHolder = timeIn;
					}
					
					if(timeHolder > besttimes[1]){
						timeIn = besttimes[1];
						besttimes[1] = timeHolder;
						timeHolder = timeIn;
					}
					
					if(timeHolder > besttimes[2]){
						timeIn = besttimes[2];
						besttimes[2] = timeHolder;
						timeHolder = timeIn;
					}
					
					PlayerPrefs.SetFloat("BestTime1", besttimes[0]);
					PlayerPrefs.SetFloat("BestTime2", besttimes[1]);
					PlayerPrefs.SetFloat("BestTime3", besttimes[2]);
					
					displayTimes[0].SendMessage("MakeTime", besttimes[0]);
					displayTimes[1].SendMessage("MakeTime", besttimes[1]);
					displayTimes[2].SendMessage("MakeTime", besttimes[2]);
				}
				
				if(countTime < time){
					// time/2 makes counting last about two seconds. For example, 100 seconds gives
					// Max(20, 50), about 50 per second, rounded up per frame.
					countTime += Mathf.CeilToInt(Mathf.Max(20, time/2)*Time.deltaTime);
				}else{
					if(!finished){
						finished = true;
						loop.transform.audio.Stop();
						if(!mute) finish.transform.audio.Play();
						countTime = time;
						countDownComplete = true;
					}
				}
				int tempInt = 0;
				// The digits give M:SS with a tens-of-minutes place. For example, 125 seconds
				// gives 0, 2, 0, 5, so "02:05".
				tempInt = Mathf.FloorToInt(countTime/600);
				tempInt %= 10;
				
				times[3].guiTexture.texture = textures[tempInt];
				
				tempInt = Mathf.FloorToInt(countTime/60);
				tempInt %= 10;
				
				times[2].guiTexture.texture = textures[tempInt];
				
				tempInt = Mathf.FloorToInt(countTime);
				tempInt %= 60;
				tempInt=Mathf.FloorToInt(tempInt/10);
				tempInt %= 10;
				
				times[1].guiTexture.texture = textures[tempInt];
				
				tempInt = (int)(countTime % 10);
				
				times[0].guiTexture.texture = textures[tempInt];
			}
		}
	}
	
	public void SetTime(float tim){
		time = tim;
	}
	
	public void Remove(){
		// The score panel is started before this panel and its children are reset by the broadcast
		// StopNow.
		score.SendMessage("GoNow");
		BroadcastMessage("StopNow");
	}

	public void StopNow(){
		loop.audio.Stop();
		guiTexture.enabled = false;
		Rect inset = guiTexture.pixelInset;
		inset.y = 400;
		guiTexture.pixelInset = inset;
		downspeed = 0;
		bounced = false;
		bouncedAgain = false;
		inPlace = false;
		start = false;
		countDownComplete = false;
		finished = false;
		timeHolder = 0;
		countTime = 0;
		firstTime = true;
		// Hides the high marker so it reappears only when a later run takes first place.
		high.guiTexture.enabled = false;
		foreach (GameObject go in times) {
			go.guiTexture.texture = blank; 
		}
	}

	public void GoTime()
	{
		start = true;
		guiTexture.enabled = true;
		Rect inset = guiTexture.pixelInset;
		inset.y = 320;
		guiTexture.pixelInset = inset;
	}
	
	public void Mute(){
		mute = true;
	}
	
	public void UnMute(){
		mute = false;
	}

}
