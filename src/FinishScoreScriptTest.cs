/*
 * Shows the same count-up score display, but the panel drops in from above and bounces instead of
 * playing frames, and it can be reset and reused rather than destroyed. GoNow enables the texture
 * and starts the fall. The inset moves down by downspeed, which grows by 6000 per second, with
 * each step scaled by ratio. The first contact below y 0 bounces it upward and the second settles
 * it at 0, after which "Appear" is broadcast and counting starts. The mute flag silences every
 * sound. StopNow parks the panel hidden at y 400 with its state cleared, ready for another GoNow.
 */
using UnityEngine;

public class FinishScoreScriptTest : MonoBehaviour {
	public GameObject[] nums;
	public Texture[] textures;
	public bool inGame;
	public Texture blank;
	public float countScore;
	public int score;
	public bool inPlace;
	public bool start;
	public float textureCount;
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
	public bool go;
	public GameObject loading;
	
	public void Start(){
		// Every downward step is multiplied by this ratio. For example, a 640-pixel-high screen
		// gives 0.5, which halves each step.
		ratio = 320.0f/Screen.height;
		inPlace = false;
		textureCount = 0;
		start = false;
		countScore = 0;
	}
	
	public void Update() {
		if (go) {
			if (!inPlace) {
				if (!bouncedAgain) {
					Rect inset = guiTexture.pixelInset;
					inset.y = guiTexture.pixelInset.y - (downspeed)*Time.deltaTime*ratio;
					guiTexture.pixelInset = inset;
					downspeed += 6000*Time.deltaTime;
					if (guiTexture.pixelInset.y < 0) {
						if(!mute)land.audio.Play();
						if (!bounced) {
							bounced = true;
							// A negative speed moves the panel upward. Setting y to 1 puts it back
							// above 0, so the next frame's check does not count a second contact
							// at once.
							downspeed = -500;
							inset = guiTexture.pixelInset;
							inset.y = 1;
							guiTexture.pixelInset = inset;
						} else {
							// The second contact ends the fall; y is pinned to exactly 0 and the
							// next frame takes the else branch.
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
				if(!finished){
					if(countScore < score){
						// Float division here, so counting lasts about two seconds. For example,
						// score 1000 adds CeilToInt(500 * deltaTime) per frame, and the floor of
						// 20 per second covers small scores.
						countScore += Mathf.CeilToInt(Mathf.Max(20, score/2f)*Time.deltaTime);
					}else{
						countScore = score;
						finished = true;
						loop.audio.Stop();
						if(!mute) finish.audio.Play();
					}
				}
				int tempInt = 0;
				
				if (countScore >= 10000) {
					tempInt = Mathf.FloorToInt(countScore / 10000);
					tempInt %= 10;
					nums [4].guiTexture.texture = textures [tempInt];
				} else {
					nums[4].guiTexture.texture = blank;
				}
				
				if (countScore >= 1000) {
					tempInt = Mathf.FloorToInt(countScore / 1000);
					tempInt %= 10;
					nums [3].guiTexture.texture = textures [tempInt];
				} else {
					nums[3].guiTexture.texture = blank;
				}
				
				if (countScore >= 100) {
					tempInt = Mathf.FloorToInt(countScore / 100);
					tempInt %= 10;
					nums [2].guiTexture.texture = textures [tempInt];
				} else {
					nums[2].guiTexture.texture = blank;
				}
				
				if (countScore >= 10) {
					tempInt = Mathf.FloorToInt(countScore / 10);
					tempInt %= 10;
					nums [1].guiTexture.texture = textures [tempInt];
				} else {
					nums[1].guiTexture.texture = blank;
				}
				
				tempInt = (int)(countScore % 10);
				nums [0].guiTexture.texture = textures [tempInt];
			}
		}
	}
	
	public void SetScore(int scor){
		score = scor;
	}
	
	/// <summary>
	/// Re-enables the pause listeners, resets this object and its children through StopNow, sends
	/// "QuitOut" through the parent's hierarchy, and blanks every digit.
	/// </summary>
	public void Remove(){
		GameObject.FindGameObjectWithTag("pause").BroadcastMessage("Enable");
		BroadcastMessage("StopNow");
		transform.parent.BroadcastMessage("QuitOut");
		foreach (GameObject go in nums) {
			go.guiTexture.texture = blank; 
		}
	}

	public void StopNow(){
		loop.audio.Stop();
		guiTexture.enabled = false;
		Rect inset = guiTexture.pixelInset;
		// y 400 is the height the next drop falls from after GoNow.
		inset.y = 400;
		guiTexture.pixelInset = inset;
		downspeed = 0;
		bounced = false;
		bouncedAgain = false;
		inGame = false;
		inPlace = false;
		finished = false;
		landed = false;
		go = false;
		countScore = 0;
	}

	public void GoNow()
	{
		go = true;
		guiTexture.enabled = true;
	}

	public void Mute(){
		mute = true;
	}
	
	public void UnMute(){
		mute = false;
	}
}
