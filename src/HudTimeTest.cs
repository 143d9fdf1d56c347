/*
 * While inGame, formats the ActivatePauseTest time as whole minutes and zero-padded seconds in
 * this object's text. InGame and OutGame also show and hide the text.
 */
using UnityEngine;

public class HudTimeTest : MonoBehaviour
{
	public GameObject player;
	public bool inGame;
	
	public void Start(){
		player = GameObject.FindGameObjectWithTag("pause");
	}
	
	public void Update(){
		if (inGame) {
			ActivatePauseTest pause = (ActivatePauseTest)player.GetComponent(typeof(ActivatePauseTest));
			int tempInt = (int)pause.time;
			int tempSec = tempInt % 60;
			
			// For example, 65 seconds shows "1:05". Minutes are not padded or wrapped, so 600
			// seconds shows "10:00".
			if (tempSec < 10) {
				guiText.text = tempInt / 60 + ":0" + tempSec;
			} else {
				guiText.text = tempInt / 60 + ":" + tempSec;
			}
		}
	}
	
	public void InGame(){
		inGame = true;
		guiText.enabled = true;
	}
	
	public void OutGame(){
		inGame = false;
		guiText.enabled = false;
	}
}
