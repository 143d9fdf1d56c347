/*
 * Shows the end-of-run time screen: an intro animation, a count-up of the run time in
 * minutes-and-seconds digits, and a three-entry best-time table kept in PlayerPrefs. GoTime starts
 * it and SetTime supplies the time. After the intro frames, with the landing sound once past frame
 * 2, the first settled frame inserts time into the table. It enables the high marker if time takes
 * first place, saves the table, and sends each entry to a displayTimes object as "MakeTime". The
 * counter then climbs to time, and the finish sound plays once. Remove signals the "pause" object
 * and the main camera, then destroys this object.
 */
using UnityEngine;

public class FinishScript : MonoBehaviour
{
	public Texture[] intro;
	public Texture[] textures;
	public bool inGame;
	public Texture blank;
	public GameObject[] times;
	public float time;
	public float countTime;
	public int score;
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
	
	public void Start(){
		firstTime = true;
		inPlace = false;
		textureCount = 0;
		start = false;
		finished = false;
		landed = false;
		
		// Missing keys read as 0, so any positive time enters an empty table.
		besttimes[0] = PlayerPrefs.GetFloat("BestTime1", 0);
		besttimes[1] = PlayerPrefs.GetFloat("BestTime2", 0);
		besttimes[2] = PlayerPrefs.GetFloat("BestTime3", 0);
	}
	
	public void Update() {
		if (start) {
			if (!inPlace) {
				if (Mathf.CeilToInt (textureCount) < intro.Length) {
					int frame = Mathf.CeilToInt(textureCount);
					guiTexture.texture = intro[frame];
					textureCount += Time.deltaTime * 20;
				
					if(frame > 2 && !landed){
						land.transform.audio.Play();
						landed = true;
					}
				} else {
					guiTexture.texture = intro[intro.Length -1];
					inPlace = true;
					BroadcastMessage("Appear");
					loop.transform.audio.Play();
				}
			}else{
				if(firstTime){
					firstTime = false;
					timeHolder = time;
					
					float timeIn = 0;
					// This inserts into a list sorted largest first: a time that beats a slot
					// takes it and carries the displaced value on to the next comparison. For
					// example, a table of 90, 60, 30 with time 70 fails slot 0, takes slot 1 and
					// carries 60 into slot 2, giving 90, 70, 60 and dropping 30.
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
					// The step is at least 20 per second, or a fifth of time, so counting lasts
					// about five seconds. Each step is rounded up to whole seconds.
					countTime += Mathf.CeilToInt(Mathf.Max(20, time/5)*Time.deltaTime);
				}else{
					if(!finished){
						finished = true;
						loop.transform.audio.Stop();
						finish.transform.audio.Play();
						countTime = time;
						countDownComplete = true;
					}
				}
				int tempInt = 0;
				// times[3..0] show tens of minutes, minutes, tens of seconds and seconds. For
				// example, 754 seconds gives 754/600 = 1, 754/60 = 12 % 10 = 2, 754 % 60 = 34
				// giving 3, and 754 % 10 = 4, so "12:34".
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
				
				// Because 60 is a multiple of 10, countTime % 10 equals the ones digit of the
				// seconds.
				tempInt = (int)(countTime % 10);
				
				times[0].guiTexture.texture = textures[tempInt];
			}
		}
	}
	
	public void SetTime(float tim){
		time = tim;
	}
	
	public void SetScore(int scor){
		score = scor;
	}
	
	public void Remove(){
		GameObject.FindGameObjectWithTag("pause").BroadcastMessage("OutTimeScore");
		Camera.mainCamera.SendMessage("Reset");
		Destroy(gameObject);
	}
	
	public void GoTime()
	{
		start = true;
	}
	
}
