/*
 * Runs a music mute toggle that takes input in game while paused, or on the settings screen.
 * SettingOn places it 213 scaled pixels above centre and SettingOff hides it 108 scaled pixels in
 * from the right edge, and both rebuild the hit rect. Toggling only broadcasts MuteMusic or
 * UnMusic through the pause-tagged object's hierarchy; the flag and texture update when that
 * reaches this object's handlers.
 */
using UnityEngine;

public class clickMuteMusicPause : MonoBehaviour {
	
	public Texture reg;
	public Texture muted;
	public Rect rect;
	public bool firstpass = true;
	public Transform gameController;
	public bool mute;
	public bool game;
	public bool pause;
	public bool settings;
	
			public float ratio;
	// Use this for initialization
	public void Start () {
		// Offsets scale by screen width over 768; a 384-wide screen gives 0.5.
		ratio = Screen.width/768f;
		gameController = GameObject.FindGameObjectWithTag("pause").transform;
	}
	
	// Update is called once per frame
	public void Update () {
		if(firstpass){
			firstpass = false;
			CalcRect();
		}
		// Read as (game && pause) || settings.
		if(game && pause || settings){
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
	}
	
	public void CalcRect () {
		 rect = new Rect(Screen.width*transform.position.x+guiTexture.pixelInset.x,Screen.height*transform.position.y+guiTexture.pixelInset.y,guiTexture.pixelInset.width,guiTexture.pixelInset.height);
	}
	
	public void SettingOn(){
			settings = true;
			guiTexture.enabled = true;
			// On a 768x1024 screen with an 80-pixel inset height, y is 512-40+213 = 685, above the
			// effects toggle's 93 offset.
			var posY = Screen.height/2f-guiTexture.pixelInset.height/2f+213f*ratio;
			var inset = guiTexture.pixelInset;
			inset.y = posY;
			guiTexture.pixelInset = inset;
			var posX = Screen.width/2f-guiTexture.pixelInset.width/2f+93f*ratio;
			inset = guiTexture.pixelInset;
			inset.x = posX;
			guiTexture.pixelInset = inset;
			CalcRect();
		}
		public void SettingOff(){
			settings = false;
			guiTexture.enabled = false;
			var posY = Screen.height-(10*ratio+guiTexture.pixelInset.height);
			var inset = guiTexture.pixelInset;
			inset.y = posY;
			guiTexture.pixelInset = inset;
			// With width 768, ratio 1 and inset width 80, x is 580, leaving room for the effects
			// toggle to its right.
			var posX = Screen.width-(108*ratio+guiTexture.pixelInset.width);
			inset = guiTexture.pixelInset;
			inset.x = posX;
			guiTexture.pixelInset = inset;
			CalcRect();
		}
	
	/// <summary>
	/// The current mute flag picks which message to broadcast.
	/// </summary>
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
	public void Pause(){
		pause = true;
	}
	public void Resume(){
		pause = false;
	}
}
