/*
 * Runs a pause button that is shown only in game. A touch or mouse button 1 release inside an
 * enlarged rect sends StartPause to the object tagged pause. It shows the pause texture while
 * running and reg while paused. Splash blocks input until Resume.
 */
using UnityEngine;

public class clickPause : MonoBehaviour {

	public Texture reg;
	public Texture pause;
	public Rect rect;
	public bool firstpass = true;
	public bool paused;
	public bool inGame;
	public bool splash;
	// Use this for initialization
	public void Start () {
		guiTexture.enabled = false;
	}
	
	// Update is called once per frame
	public void Update () {
		if(inGame && !splash){
			// Built on the first in-game frame, after InGame has enabled the texture.
			if(firstpass){
				firstpass = false;
				// The hit area is three times the inset and centred on it; a 40x40 inset at pixel
				// 700,900 covers 660-780 by 860-980.
				rect = new Rect(Screen.width*transform.position.x+guiTexture.pixelInset.x - guiTexture.pixelInset.width,Screen.height*transform.position.y+guiTexture.pixelInset.y - guiTexture.pixelInset.height,guiTexture.pixelInset.width*3,guiTexture.pixelInset.height*3);
			}
			if(paused){
				guiTexture.texture = reg;
			}else{
				guiTexture.texture = pause;
			}
			foreach(var press in Input.touches){
				if(rect.Contains(press.position)){
					if(press.phase == TouchPhase.Ended){
						GameObject.FindGameObjectWithTag("pause").SendMessage("StartPause");
					}
				}
			}
			if(rect.Contains(Input.mousePosition)){
					if(Input.GetMouseButton(1)){
					}
					if(Input.GetMouseButtonUp(1)){
						GameObject.FindGameObjectWithTag("pause").SendMessage("StartPause");
					}
				}
		}
	}
	
	public void InGame(){
		inGame = true;
		guiTexture.enabled = true;
	}
	public void OutGame(){
		inGame = false;
		guiTexture.enabled = false;
	}
	public void Pause(){
		paused = true;
	}
	public void Resume(){
		paused = false;
		// Resume also ends the splash state, so input comes back after a pause closes.
		splash = false;
	}
	public void Splash(){
		splash = true;
	}
}
