/*
 * Button that works only while active. Each frame it merges touch phases and right mouse button
 * state into began, held and ended flags. It runs controller.Next when a press that began inside
 * the GUI texture ends without having left it. Activate shows the button and starts listening;
 * Deactivate hides it and stops.
 */
using UnityEngine;

[System.Serializable]
public class VictoryNext : MonoBehaviour
{	
	public bool continueActive;
	public bool click;
	public Vector2 startPos;
	public FinishController controller;
	public Texture notClicked;
	public Texture clicked;
	
	
	public virtual void Update () 
    {
		if(continueActive)
        {
			Vector3 point = Input.mousePosition;
			bool touchBegan = false;
			bool touching = false;
			bool touchEnded = false;
			
			// go through all the touches and choose which ones are playing
			
			foreach(Touch t in Input.touches)
            {
				if(t.phase == TouchPhase.Began)
					touchBegan = true;
				if(t.phase == TouchPhase.Ended)
					touchEnded = true;
				if(t.phase == TouchPhase.Stationary || t.phase == TouchPhase.Moved)
					touching = true;
			}
			
			// Mouse button 1 is the right button, so the mouse path reacts only to right clicks.
			if(Input.GetMouseButtonDown(1))
				touchBegan = true;
			
			if(Input.GetMouseButton(1))
				touching = true;
			
			if(Input.GetMouseButtonUp(1))
				touchEnded = true;

			if(touchBegan)
            {
				startPos = point;
				
				if(guiTexture.pixelInset.Contains(point))
                {
					click = true;
					guiTexture.texture = clicked;
				}
				
			}
			
			if(touching && click)
            {
				// Dragging off the button cancels the press, and moving back onto it does not
				// re-arm it until a new press begins.
				if(!guiTexture.pixelInset.Contains(point))
                {
					guiTexture.texture = notClicked;
					click = false;
				}
			}
			
			if(touchEnded && click)
            {
				click = false;
				controller.Next();
			}
		}
	}
	
	public virtual void Activate ()
	{
		guiTexture.enabled = true;
		continueActive = true;
		guiTexture.texture = notClicked;
	}
	
	public virtual void Deactivate ()
	{
		guiTexture.enabled = false;
		continueActive = false;
	}

	public virtual void Main ()
	{
	}

}
