/*
 * Runs a button that, while its texture is enabled, shows a pressed texture under a touch or mouse
 * button 1 and, on release inside, sends Appear to the object tagged load and loads the scene
 * named by level.
 */
using UnityEngine;

public class clickLoad : MonoBehaviour {
	public string level;
	
	public Texture reg;
	public Texture clicked;
	public Rect rect;
	public bool firstpass = true;
	// Use this for initialization
	public void Start () {
	}
	
	// Update is called once per frame
	public void Update () {
	if(guiTexture.enabled){
		if(firstpass){
			firstpass = false;
			// The hit rect is built once from the viewport-fraction position plus the pixel inset;
			// x 0.5 on a 1024-wide screen with inset x -50 gives a left edge of 462.
			rect = new Rect(Screen.width*transform.position.x+guiTexture.pixelInset.x,Screen.height*transform.position.y+guiTexture.pixelInset.y,guiTexture.pixelInset.width,guiTexture.pixelInset.height);
		}
		
		// The plain texture is reset each frame, so the pressed one shows only while held.
		guiTexture.texture = reg;
		foreach(var press in Input.touches){
			if(rect.Contains(press.position)){
				guiTexture.texture = clicked;
				if(press.phase == TouchPhase.Ended){
					GameObject.FindGameObjectWithTag("load").SendMessage("Appear");
					Application.LoadLevel(level);
				}
			}
		}
		if(rect.Contains(Input.mousePosition)){
				if(Input.GetMouseButton(1)){
					guiTexture.texture = clicked;
				}
				if(Input.GetMouseButtonUp(1)){
					GameObject.FindGameObjectWithTag("load").SendMessage("Appear");
					Application.LoadLevel(level);
				}
			}
	}
	}
}
