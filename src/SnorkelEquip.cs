/*
 * Acts as an equip button. On its first Update it computes its screen rectangle; after that, a
 * touch ending inside that rectangle or a right mouse release over it calls EquipSnorkel.
 * EquipSnorkel hides this button, shows the gadget, sets back to the selected texture and sends
 * Snorkel to the player.
 */
using UnityEngine;

public class SnorkelEquip : MonoBehaviour {
	public GameObject gadget;
	public GameObject back;
	public Texture selected;
	public Rect rect;
	public bool firstpass = true;

	
	public void Update () {
		if(firstpass){
			firstpass = false;
			// The transform position is a screen fraction: width 800, x 0.5 and inset x -32 give
			// rect.x 368. The rectangle is fixed at the first frame's screen size.
			rect = new Rect(Screen.width*(transform.position.x) + guiTexture.pixelInset.x, Screen.height*(transform.position.y) + guiTexture.pixelInset.y, guiTexture.pixelInset.width, guiTexture.pixelInset.height);
		}
		
		foreach(Touch touch in Input.touches){
			if(rect.Contains(touch.position) && touch.phase == TouchPhase.Ended)
			{
				EquipSnorkel();
			}
		}
		
		if(rect.Contains(Input.mousePosition))
		{
			if(Input.GetMouseButton(1)){
				
			}
			if(Input.GetMouseButtonUp(1))
			{
				EquipSnorkel();
			}
		}
	}
	
	public void EquipSnorkel(){
		guiTexture.enabled = false;
		gadget.guiTexture.enabled = true;
		back.guiTexture.texture = selected;
		GameObject.FindGameObjectWithTag("Player").SendMessage("Snorkel");
	}

}
