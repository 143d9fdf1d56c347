using UnityEngine;

/// <summary>
/// Shows the player's Stats score as six digit images, blanking leading places.
/// </summary>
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
		
		// Needs an object tagged "Player" with Stats; runs whether or not inGame is set.
		Stats temp = (Stats)player.GetComponent(typeof(Stats));
		
		int tempInt = 0;
		
		// Scores of a million or more keep only the lowest six digits.
		if (temp.score >= 100000) {
			tempInt = Mathf.FloorToInt(temp.score / 100000);
			tempInt %= 10;
			nums [5].guiTexture.texture = textures [tempInt];
		} else {
			nums[5].guiTexture.texture = blank;
		}
		
		if (temp.score >= 10000) {
			tempInt = Mathf.FloorToInt(temp.score / 10000);
			tempInt %= 10;
			nums [4].guiTexture.texture = textures [tempInt];
		} else {
			nums[4].guiTexture.texture = blank;
		}
		
		if (temp.score >= 1000) {
			tempInt = Mathf.FloorToInt(temp.score / 1000);
			tempInt %= 10;
			nums [3].guiTexture.texture = textures [tempInt];
		} else {
			nums[3].guiTexture.texture = blank;
		}
		
		if (temp.score >= 100) {
			tempInt = Mathf.FloorToInt(temp.score / 100);
			tempInt %= 10;
			nums [2].guiTexture.texture = textures [tempInt];
		} else {
			nums[2].guiTexture.texture = blank;
		}
		
		if (temp.score >= 10) {
			tempInt = Mathf.FloorToInt(temp.score / 10);
			tempInt %= 10;
			nums [1].guiTexture.texture = textures [tempInt];
		} else {
			nums[1].guiTexture.texture = blank;
		}
		
		// The units digit is always shown, so 0 reads as "0".
		tempInt = (int)(temp.score % 10);
		nums [0].guiTexture.texture = textures [tempInt];
		
	}
	
	public void InGame(){
		inGame = true;
	}
	
	public void OutGame(){
		inGame = false;
	}
}
