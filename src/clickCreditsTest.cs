/*
 * Runs a credits button that, while not in game and the screen flag is on, swaps between up and
 * down textures under a touch or mouse button 1 and opens the precredits scene on release. Only
 * the inset height is scaled, by screen height over 640, and it is reapplied each frame for the
 * texture shown. Click and Click2 go to the object tagged pause on the frames a press starts and
 * stops, found by comparing the clicked flag with last frame's.
 */
using UnityEngine;

public class clickCreditsTest : MonoBehaviour {
	public bool firstpass = true;
	
	public Texture reg;
	public Texture uptext;
	public Texture downtext;
	public bool inGame;
	public bool noscreen;
	public Rect rect;
		
		public bool clicked;
		public bool noise;
	
				public float ratio;
	// Use this for initialization
	public void Start () {
		noscreen = true;
		Vector3 pos = transform.position;
		pos.x = 0;
		transform.position = pos;
				// On a 1280-pixel-high screen ratio is 2, so a 60-pixel-high texture gets a
				// 120-pixel inset.
				ratio = Screen.height/640f;
				float height = uptext.height*ratio;
				Rect inset = guiTexture.pixelInset;
				inset.height = height;
				guiTexture.pixelInset = inset;
			
	}
	
	// Update is called once per frame
	public void Update () {
		if(!inGame && noscreen){
			
			
			
			// Last frame's pressed state, kept to detect the start and end of a press.
			noise = clicked;
			clicked = false;
			
			var on = false;
			var down = false;
			
			foreach(var press in Input.touches){
				if(guiTexture.pixelInset.Contains(press.position)){
					on = true;
					clicked = true;
					if(press.phase == TouchPhase.Ended){
						down = true;
					}
				}
			}
			
			if(guiTexture.pixelInset.Contains(Input.mousePosition)){
				if(Input.GetMouseButton(1)){
					on = true;
					clicked = true;
				}
				if(Input.GetMouseButtonUp(1)){
					down = true;
				}
			}
			
			if(on){
				guiTexture.texture = downtext;
						float height = downtext.height*ratio;
				Rect inset = guiTexture.pixelInset;
				inset.height = height;
				guiTexture.pixelInset = inset;
				
			}else{
				guiTexture.texture = uptext;
					float height = uptext.height*ratio;
				Rect inset = guiTexture.pixelInset;
				inset.height = height;
				guiTexture.pixelInset = inset;
			}
			
			if(!clicked && noise){
				GameObject.FindGameObjectWithTag("pause").SendMessage("Click2");
			}
			if(clicked && !noise){
				GameObject.FindGameObjectWithTag("pause").SendMessage("Click");
			}
			if(down){
				Shop();
			}
		}else{
			guiTexture.texture = reg;
		}
	}
	
	/// <summary>
	/// Sends OtherMenu before loading the scene, then KillLoader to everything under the
	/// great-grandparent transform.
	/// </summary>
	public void Shop(){
		GameObject.FindGameObjectWithTag("pause").BroadcastMessage("OtherMenu");
		Application.LoadLevel("precredits");
		transform.parent.parent.parent.BroadcastMessage("KillLoader");
	}
	
		public void Disable(){
			noscreen = false;
		}
		public void Enable(){
			noscreen = true;
		}
	public void OutGame () {
		inGame = false;
	}
	public void InGame () {
		inGame = true;
	}
}
