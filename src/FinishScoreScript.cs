/*
 * Plays a short frame animation on this object's GUI texture, then counts a displayed score up to
 * a target and draws it digit by digit. Nothing runs until GoNow sets go, and SetScore supplies
 * the target. Intro frames advance at 20 per second, the landing sound plays once past frame 3,
 * and when the frames run out the loop sound starts and "Appear" is broadcast to this object and
 * its children. The counter then climbs each frame until it reaches score, when the loop stops and
 * the finish sound plays.
 */
using UnityEngine;

public class FinishScoreScript : MonoBehaviour
{
	public GameObject[] nums;
	public Texture[] intro;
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
	public bool	go;
	
	public void Start(){
		inPlace = false;
		textureCount = 0;
		start = false;
		countScore = 0;
	}
	
	public void Update() {
		if (go) {
			if (!inPlace) {
				if (Mathf.CeilToInt (textureCount) < intro.Length) {
					int frame = Mathf.CeilToInt(textureCount);
					guiTexture.texture = intro[frame];
					textureCount += Time.deltaTime * 20;
					
					if(frame > 3 && !landed){
						land.audio.Play();
						landed = true;
					}
				} else {
					loop.audio.Play();
					inPlace = true;
					BroadcastMessage("Appear");
				}
			}else{
				if(!finished){
					if(countScore < score){
						// The step is at least 20 per second, or a fifth of score (integer
						// division) for larger scores, so counting lasts about five seconds. For
						// example, score 1000 adds CeilToInt(200 * deltaTime) per frame, and
						// rounding up means each frame adds at least 1.
						countScore += Mathf.CeilToInt(Mathf.Max(20, score/5)*Time.deltaTime);
					}else{
						// Clamps to score because the last step can overshoot it.
						countScore = score;
						finished = true;
						loop.audio.Stop();
						finish.audio.Play();
					}
				}
				int tempInt = 0;

				// nums[4] down to nums[0] hold ten-thousands to ones, and places above the
				// number's length get blank. For example, 305 shows as "305" rather than "00305".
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

				// The ones place is always drawn, so a score of 0 shows a single 0.
				tempInt = (int)(countScore % 10);
				nums [0].guiTexture.texture = textures [tempInt];


			}
		}
	}
	
	public void SetScore(int scor){
		score = scor;
	}

	/// <summary>
	/// Re-enables listeners on the "pause"-tagged object, then destroys this display.
	/// </summary>
	public void Remove(){
		GameObject.FindGameObjectWithTag("pause").BroadcastMessage("Enable");
		Destroy(gameObject);
	}
	
	public void GoNow()
	{
		go = true;
	}

}
