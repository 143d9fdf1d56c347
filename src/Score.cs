/*
 * Each frame reads score from the Stats component on the "Player"-tagged object and draws six
 * places, nums[5] for hundred-thousands down to nums[0] for ones.
 */
using UnityEngine;

public class Score : MonoBehaviour
{
	public GameObject[] nums;
	public GameObject player;
	public Texture[] textures;
	public bool inGame;
	public Texture blank;
	
	public void Start(){
		print ("scorestart");
		player = GameObject.FindGameObjectWithTag("Player");
		print ("scoreend");
	}
	
	public void Update(){
		
		// The component is looked up again on every frame.
		Stats stats = (Stats)player.GetComponent(typeof(Stats));
		
		int digit = 0;
		
		// Places above the number's length get blank, so 42 shows as "42" rather than "000042".
		if (stats.score >= 100000) {
			digit = Mathf.FloorToInt(stats.score / 100000);
			digit %= 10;
			nums [5].guiTexture.texture = textures [digit];
		} else {
			nums[5].guiTexture.texture = blank;
		}
		
		if (stats.score >= 10000) {
			digit = Mathf.FloorToInt(stats.score / 10000);
			digit %= 10;
			nums [4].guiTexture.texture = textures [digit];
		} else {
			nums[4].guiTexture.texture = blank;
		}
		
		if (stats.score >= 1000) {
			digit = Mathf.FloorToInt(stats.score / 1000);
			digit %= 10;
			nums [3].guiTexture.texture = textures [digit];
		} else {
			nums[3].guiTexture.texture = blank;
		}
		
		if (stats.score >= 100) {
			digit = Mathf.FloorToInt(stats.score / 100);
			digit %= 10;
			nums [2].guiTexture.texture = textures [digit];
		} else {
			nums[2].guiTexture.texture = blank;
		}
		
		if (stats.score >= 10) {
			digit = Mathf.FloorToInt(stats.score / 10);
			digit %= 10;
			nums [1].guiTexture.texture = textures [digit];
		} else {
			nums[1].guiTexture.texture = blank;
		}
		
		// The ones place is always drawn, so a score of 0 shows "0".
		digit = (int)(stats.score % 10);
		nums [0].guiTexture.texture = textures [digit];
		
	}
	
	/// <summary>
	/// Only sets the flag; Update here does not read it.
	/// </summary>
	public void InGame(){
		inGame = true;
	}
	
	public void OutGame(){
		inGame = false;
	}
}
