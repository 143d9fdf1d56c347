/*
 * Runs a button that, while not in game and the screen flag is on, shows a down texture while a
 * touch or mouse button 1 is held inside its inset and an up texture otherwise, and opens the
 * preachieve scene on release. Start and each Update size the inset to the current texture, scaled
 * by screen height over 640. The object tagged pause gets Click on the first frame a press is
 * inside and Click2 on the first frame none is, found by comparing this frame's clicked flag with
 * last frame's. Other objects switch it with the Disable, Enable, InGame and OutGame messages.
 */
using UnityEngine;

public class clickAchieveTest : MonoBehaviour {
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
		
	public GameObject loading;
	// Use this for initialization
	public void Start () {
		noscreen = true;
		Vector3 pos = transform.position;
		pos.x = 0;
		transform.position = pos;
				// Scales against a 640-pixel height: on a 960-pixel screen ratio is 1.5, so a
				// 100x50 texture gets a 150x75 inset.
				ratio = Screen.height/640f;
				float height = uptext.height*ratio;
				Rect inset = guiTexture.pixelInset;
				inset.height = height;
				guiTexture.pixelInset = inset;
				float width =uptext.width*ratio;
				inset = guiTexture.pixelInset;
				inset.width = width;
				guiTexture.pixelInset = inset;
	}
	
	// Update is called once per frame
	public void Update () {
		if(!inGame && noscreen){
			
			
			
			// noise keeps last frame's pressed state, so the checks below fire once per press
			// rather than every frame it is held.
			noise = clicked;
			
			clicked = false;
			
			var on = false;
			var down = false;
			
			foreach(var press in Input.touches){
				
				// Hit testing uses the pixel inset itself as the screen rectangle, and any one
				// touch inside is enough to count as pressed.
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
			
			// The inset is resized every frame because the up and down textures may differ in
			// size.
			if(on){
				guiTexture.texture = downtext;
						float height = downtext.height*ratio;
				Rect inset = guiTexture.pixelInset;
				inset.height = height;
				guiTexture.pixelInset = inset;
				float width =downtext.width*ratio;
				inset = guiTexture.pixelInset;
				inset.width = width;
				guiTexture.pixelInset = inset;
				
			}else{
				guiTexture.texture = uptext;
					float height = uptext.height*ratio;
				Rect inset = guiTexture.pixelInset;
				inset.height = height;
				guiTexture.pixelInset = inset;
				float width =uptext.width*ratio;
				inset = guiTexture.pixelInset;
				inset.width = width;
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
			// While in game or disabled, the button shows its plain texture and takes no input.
			guiTexture.texture = reg;
		}
	}
	
	/// <summary>
	/// Loads the scene, sends OtherMenu to the pause object's hierarchy, and sends KillLoader to
	/// everything under the great-grandparent transform.
	/// </summary>
	public void Shop(){
		LoadTheLevel();
		GameObject.FindGameObjectWithTag("pause").BroadcastMessage("OtherMenu");
		transform.parent.parent.parent.BroadcastMessage("KillLoader");
	}

	
	
	public void LoadTheLevel(){
		Application.LoadLevel("preachieve");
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
