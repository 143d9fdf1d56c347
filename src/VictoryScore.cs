/*
 * Each frame copies score from the highScoreScript component on the "score"-tagged object and
 * writes its digits into nums[0] (ones) through nums[6] (millions).
 */
using UnityEngine;

public class VictoryScore : MonoBehaviour
{
	public GameObject[] nums;
	public GameObject scores;
	public Texture[] textures;
	public int val;
	public int score;
	
	public void Start(){
		scores = GameObject.FindGameObjectWithTag("score");
	}
	
	public void Update(){
		highScoreScript highScore = (highScoreScript)scores.GetComponent(typeof(highScoreScript));
		// val ends each frame holding the last digit written, which is the ones digit when the
		// score is at least 1.
		val = 0;
		score = highScore.score;
		
		// A place is written only once the score reaches it, and no blank is set otherwise. For
		// example, 1200 updates nums[0] to nums[3] and leaves higher places as they were.
		if(highScore.score >= 1000000){
			val =Mathf.FloorToInt(highScore.score/1000000);
			val %= 10;
			nums[6].guiTexture.texture = textures[val];
		}
		
		if(highScore.score >= 100000){
			val =Mathf.FloorToInt(highScore.score/100000);
			val %= 10;
			nums[5].guiTexture.texture = textures[val];
		}
		
		if(highScore.score >= 10000){
			val =Mathf.FloorToInt(highScore.score/10000);
			val %= 10;
			nums[4].guiTexture.texture = textures[val];
		}
		
		if(highScore.score >= 1000){
			val =Mathf.FloorToInt(highScore.score/1000);
			val %= 10;
			nums[3].guiTexture.texture = textures[val];
		}
		
		if(highScore.score >= 100){
			val =Mathf.FloorToInt(highScore.score/100);
			val %= 10;
			nums[2].guiTexture.texture = textures[val];
		}

		if(highScore.score >= 10){
			val = Mathf.FloorToInt(highScore.score/10);
			val %= 10;
			nums[1].guiTexture.texture = textures[val];
		}
		
		if(highScore.score >= 1){
			val = highScore.score %10;
			nums[0].guiTexture.texture = textures[val];
		}
	}
}
