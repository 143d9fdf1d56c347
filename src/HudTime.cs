/*
 * While inGame, reads time from the ActivatePause component on the "pause"-tagged object each
 * frame and shows it as four digits: tens of minutes, minutes, tens of seconds and seconds. InGame
 * and OutGame switch the updating on and off.
 */
using UnityEngine;

public class HudTime : MonoBehaviour
{
	public GameObject[] nums;
	public GameObject player;
	public Texture[] textures;
	public bool inGame;
	
	public void Start(){
		player = GameObject.FindGameObjectWithTag("pause");
	}
	
	public void Update(){
		if (inGame) {
		
			ActivatePause pause = (ActivatePause)player.GetComponent(typeof(ActivatePause));
		
			int tempInt = 0;
		
			// For example, a time of 125 gives 125/600 = 0, 125/60 = 2, 125 % 60 = 5 giving 0, and
			// ones 5, so "02:05".
			tempInt =Mathf.FloorToInt((float)pause.time/600);
		
			tempInt %= 10;
		
			nums[3].guiTexture.texture = textures[tempInt];
		
			tempInt = Mathf.FloorToInt((float)pause.time/60);
		
			tempInt %= 10;
		
			nums[2].guiTexture.texture = textures[tempInt];
		
			tempInt = Mathf.FloorToInt((float)pause.time);
		
			tempInt %= 60;
		
			tempInt = Mathf.FloorToInt(tempInt/10);
		
			tempInt %= 10;
		
			nums[1].guiTexture.texture = textures[tempInt];
		
			tempInt = (int)(pause.time % 10);
		
			nums[0].guiTexture.texture = textures[tempInt];
		}
	}
	
	public void InGame(){
		inGame = true;
	}
	
	public void OutGame(){
		inGame = false;
	}
}
