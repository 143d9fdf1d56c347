/*
 * Runs an effects mute toggle that works only outside the game, on a touch or mouse button 1
 * release inside its rect. MuteEffects flips the flag, broadcasts Mute or UnMute through the
 * hierarchy of the object tagged pause, then sends it Click. Mute and UnMute only set the flag and
 * texture, so every toggle that receives the broadcast shows the same state.
 */
using UnityEngine;

public class clickMuteEffects : MonoBehaviour {
	
	public Texture reg;
	public Texture muted;
	public Rect rect;
	public bool firstpass = true;
	public Transform level;
	public bool mute;
	public bool game;
	
	// Use this for initialization
	public void Start () {
		// The object tagged pause is the root for the mute broadcasts.
		level = GameObject.FindGameObjectWithTag("pause").transform;
		storeLevel st = (storeLevel) level.GetComponent(typeof(storeLevel));
	}
	
	// Update is called once per frame
	public void Update () {
		if(firstpass){
			firstpass = false;
			// The rect is fixed on the first frame from the viewport position plus the pixel
			// inset.
			rect = new Rect(Screen.width*transform.position.x+guiTexture.pixelInset.x,Screen.height*transform.position.y+guiTexture.pixelInset.y,guiTexture.pixelInset.width,guiTexture.pixelInset.height);
			guiTexture.enabled = true;
		}
		if(!game){
			// The texture is reapplied from the flag each frame, so outside changes show up at
			// once.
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
	
	/// <summary>
	/// If this object is under the pause object, the broadcast calls its own Mute or UnMute too;
	/// the flag is then set again here.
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
}
