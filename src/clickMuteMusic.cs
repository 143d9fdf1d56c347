/*
 * Runs a music mute toggle that works only outside the game, on a touch or mouse button 1 release
 * inside its rect. MuteTheMusic doesn't set the flag itself: it broadcasts MuteMusic or UnMusic
 * through the pause-tagged object's hierarchy, and the flag and texture change only when that
 * reaches this object's handlers. It then sends Click to the pause object.
 */
using UnityEngine;

public class clickMuteMusic : MonoBehaviour {
	
	public Texture reg;
	public Texture muted;
	public Rect rect;
	public bool firstpass = true;
	public Transform gameController;
	public bool mute;
	public bool game;
	public bool notDis;
	
	// Use this for initialization
	public void Start () {
		gameController = GameObject.FindGameObjectWithTag("pause").transform;
		// Starts in the out-of-game state so the toggle is usable at once.
		OutGame();
	}
	
	// Update is called once per frame
	public void Update () {
		// Input is skipped on the first frame, because the rect is built only after this block
		// runs.
		if(!game && !firstpass){
				if(mute){
					guiTexture.texture = muted;
				}else{
					guiTexture.texture = reg;
				}
				
				foreach(var press in Input.touches){
					if(rect.Contains(press.position)){
						if(press.phase == TouchPhase.Ended){
							MuteTheMusic();
						}
					}
				}
				if(rect.Contains(Input.mousePosition)){
					if(Input.GetMouseButton(1)){
						
					}
					if(Input.GetMouseButtonUp(1)){
						MuteTheMusic();
					}
				}
		}
			if(firstpass){
				firstpass = false;
				// The hit rect comes from the viewport position plus the pixel inset, and the
				// texture is shown.
				rect = new Rect(Screen.width*transform.position.x+guiTexture.pixelInset.x,Screen.height*transform.position.y+guiTexture.pixelInset.y,guiTexture.pixelInset.width,guiTexture.pixelInset.height);
				guiTexture.enabled = true;
			}
	}
	
	public void MuteTheMusic(){
		if(mute){
				gameController.BroadcastMessage("UnMusic");
		}else{
				gameController.BroadcastMessage("MuteMusic");
		}
		GameObject.FindGameObjectWithTag("pause").SendMessage("Click");
	}
	public void UnMusic(){
		guiTexture.texture = reg;
		mute = false;
	}
	public void MuteMusic(){
		guiTexture.texture = muted;
		mute = true;
	}
	public void InGame(){
		game = true;
	}
	public void OutGame(){
		game = false;
	}
	public void OtherMenu(){
		notDis = false;
	}
	public void NotOtherMenu(){
		notDis = true;
	}
}
