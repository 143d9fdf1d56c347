using UnityEngine;

public class SetTime : MonoBehaviour {
	
	public GameObject [] times;
	public Texture [] textures;
	public Texture blank;
	public float time;
	
	
	//sets the time
	public void MakeTime(float tim) {
		time = tim;
		int temp = 0;
		// Digits run from times[3] (tens of minutes) to times[0] (units of seconds); 754 seconds
		// shows 1, 2, 3, 4.
		temp = Mathf.FloorToInt(tim/600);
		temp %= 10;
		times[3].guiTexture.texture = textures[temp];
		temp = Mathf.FloorToInt(tim/60);
		temp %= 10;
		times[2].guiTexture.texture = textures[temp];
		temp = Mathf.FloorToInt(tim);
		temp %= 60;
		// Seconds within the minute divided by ten gives the tens-of-seconds digit, e.g. 34 gives
		// 3.
		temp = Mathf.FloorToInt(temp/10f);
		temp %= 10;
		times[1].guiTexture.texture = textures[temp];
		// A negative time would give a negative index here.
		temp = (int)(tim%10);
		times[0].guiTexture.texture = textures[temp];
	}
	
	//stops time display
	public void StopNow() {
		//blank = nothing
		for (int i=0; i<times.Length; i++) times[i].guiTexture.texture = blank;
		//hide this thing so it doesn't eat clicks
		guiTexture.enabled = false;
	}
}
