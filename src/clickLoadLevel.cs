/*
 * Runs a button that, while visible, loads scene on release inside its rect, first sending Appear
 * to the loading transform. Appear(name) retargets the scene and shows the button, and Disappear
 * hides it on the next Update.
 */
using UnityEngine;

public class clickLoadLevel : MonoBehaviour {
	public string scene;
	public bool visible ;
	
	public Texture reg;
	public Texture clicked;
	public Rect rect;
	public bool firstpass = true;
	public Transform loading;
	// Use this for initialization
	public void Start () {
		visible = true;
	}
	
	// Update is called once per frame
	public void Update () {
		if(firstpass){
			firstpass = false;
			// Built on the first frame only, so later inset changes don't move the hit area.
			rect = new Rect(Screen.width*transform.position.x+guiTexture.pixelInset.x,Screen.height*transform.position.y+guiTexture.pixelInset.y,guiTexture.pixelInset.width,guiTexture.pixelInset.height);
		}
	if(visible){
		// Re-enables the texture after a Disappear followed by an Appear.
		if(!guiTexture.enabled){
			guiTexture.enabled = true;
		}
		guiTexture.texture = reg;
		foreach(var press in Input.touches){
			if(rect.Contains(press.position)){
				guiTexture.texture = clicked;
				if(press.phase == TouchPhase.Ended){
					loading.SendMessage("Appear");
					Application.LoadLevel(scene);
				}
			}
		}
		if(rect.Contains(Input.mousePosition)){
				if(Input.GetMouseButton(1)){
					guiTexture.texture = clicked;
				}
				if(Input.GetMouseButtonUp(1)){
					loading.SendMessage("Appear");
					Application.LoadLevel(scene);
				}
			}
	}else{
			// Hidden buttons ignore all input.
			guiTexture.enabled = false;
		}
	}
	
	public void Appear(string name){
		scene = name;
		visible = true;
	}
	
	public void Disappear(){
		visible = false;
	}
}
