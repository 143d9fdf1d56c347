/*
 * Works as a tab button that switches the shop between the evolut and skins objects by
 * broadcasting Enable to one and Disable to the other, starting with evolut. Update draws the
 * texture for the current tab, shows the pressed texture while a touch that began on the button
 * stays on it, and calls Switch on release unless the pointer moved more than 10 scaled pixels.
 */
using System;
using UnityEngine;

[Serializable]
public class SwitchShop : MonoBehaviour
{
	public GameObject evolut;
	public GameObject skins;
	public bool evo;
	public Texture[] texts;
	public Texture[] downTexts;
	public bool click;
	public Vector2 startpos;
	public virtual void  Start (){
		evo = true;
		evolut.BroadcastMessage("Enable");
		skins.BroadcastMessage("Disable");
	}
	
	public virtual void  Update (){
		guiTexture.texture = texts[evo ? 0 : 1];
		Rect inset = guiTexture.pixelInset;
		// Height is the texture height times Screen.height/640, so a 100-pixel texture is drawn
		// 100 pixels tall on a 640-high screen.
		inset.height = texts[evo ? 0 : 1].height*Screen.height/640;
		guiTexture.pixelInset = inset;
		Vector3 mousePos = Input.mousePosition;
		bool touchdn = false;
		bool touchup = false;
		bool touchMove = false;
		foreach(Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
				touchdn = true;
			if (touch.phase == TouchPhase.Ended)
				touchup = true;
			// A stationary touch also counts as held, so the pressed texture stays while the
			// finger rests.
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
				touchMove = true;
		}
		
		if (Input.GetMouseButtonDown(1))
			touchdn = true;
		if (Input.GetMouseButton(1))
			touchMove = true;
		if (Input.GetMouseButtonUp(1))
			touchup = true;
		
		if (touchdn)
		{
			startpos = mousePos;
			click = true;
		}
		if (Vector2.Distance(startpos, mousePos) > 10*Screen.height/320)
			click = false;
		// The press point and the current point must both lie on the button.
		if (touchMove && click)
			if(guiTexture.pixelInset.Contains(mousePos))
				if(guiTexture.pixelInset.Contains(startpos))
		{
			guiTexture.texture = downTexts[evo ? 0 : 1];
			inset = guiTexture.pixelInset;
			inset.height = downTexts[evo ? 0 : 1].height*Screen.height/640;
			guiTexture.pixelInset = inset;
		}
		if (touchup && click)
			if(guiTexture.pixelInset.Contains(mousePos))
				if(guiTexture.pixelInset.Contains(startpos))
			Switch();
	}
	
	public virtual void  Switch (){
		if (evo)
		{
			evo = false;
			evolut.BroadcastMessage("Disable");
			skins.BroadcastMessage("Enable");
		}
		else
		{
			evo = true;
			skins.BroadcastMessage("Disable");
			evolut.BroadcastMessage("Enable");
		}
	}
	public virtual void  Main (){}
}
