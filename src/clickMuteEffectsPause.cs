/*
 * Runs an effects mute toggle that takes input in game while paused, or on the settings screen.
 * SettingOn moves it near the screen centre and SettingOff moves it to the top-right corner and
 * hides it. Both recompute the hit rect so input follows the new spot, and their offsets scale by
 * screen width over 768. Toggling broadcasts Mute or UnMute through the pause-tagged object's
 * hierarchy and sends it Click.
 */
using UnityEngine;

public class clickMuteEffectsPause : MonoBehaviour {
	
	public Texture reg;
	public Texture muted;
	public Rect rect;
	public bool firstpass = true;
	public Transform level;
	public bool mute;
	public bool game;
	public bool pause;
	public bool settings;
	
			public float ratio;
	// Use this for initialization
	public void Start () {
		// With a 1536-wide screen ratio is 2, doubling the offsets below.
		ratio = Screen.width/768f;
		level = GameObject.FindGameObjectWithTag("pause").transform;
		storeLevel st = (storeLevel) level.GetComponent(typeof(storeLevel));
	}
	
	// Update is called once per frame
	public void Update () {
		if(firstpass){
			firstpass = false;
			CalcRect();
		}
		// Read as (game && pause) || settings, so the settings screen works outside the game too.
		if(game && pause || settings){
			if(mute){
				guiTexture.texture = muted;
			}else{
				guiTexture.texture = reg;
			}
			
			foreach(var press in Input.touches){
				if(rect.Contains(press.position)){
					if(press.phase == TouchPhase.Ended){
						MuteEffects();
					}
				}
			}
			if(rect.Contains(Input.mousePosition)){
				if(Input.GetMouseButton(1)){
					
				}
				if(Input.GetMouseButtonUp(1)){
					MuteEffects();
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
			// On a 768x1024 screen (ratio 1) with a 100-pixel inset height, y is 512-50+93 = 555,
			// just above centre.
			var posY = Screen.height/2f-guiTexture.pixelInset.height/2f+93f*ratio;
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
			// With a 1024 height, ratio 1 and inset height 100, y is 914, leaving a 10-pixel gap
			// at the top.
			var posY = Screen.height-(10*ratio+guiTexture.pixelInset.height);
			var inset = guiTexture.pixelInset;
			inset.y = posY;
			guiTexture.pixelInset = inset;
			var posX = Screen.width-(10*ratio+guiTexture.pixelInset.width);
			inset = guiTexture.pixelInset;
			inset.x = posX;
			guiTexture.pixelInset = inset;
			CalcRect();
		}
	 
	 
	/// <summary>
	/// Sets its own flag and texture, and the broadcast keeps other toggles in step.
	/// </summary>
	public void MuteEffects(){
		if(mute){
			guiTexture.texture = reg;
			level.BroadcastMessage("UnMute");
			mute = false;
		}else{
			guiTexture.texture = muted;
			level.BroadcastMessage("Mute");
			mute = true;
		}
		GameObject.FindGameObjectWithTag("pause").SendMessage("Click");
	}
	public void UnMute(){
		guiTexture.texture = reg;
		mute = false;
	}
	public void Mute(){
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
