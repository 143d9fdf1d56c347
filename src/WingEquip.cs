/*
 * Acts as the wing version of the equip button. The rectangle is built once from the
 * screen-fraction position plus the pixel inset. A touch ending inside it or a right mouse release
 * over it calls EquipWing, which swaps the textures and sends Wing to the player.
 */
using UnityEngine;

public class WingEquip : MonoBehaviour {
	public GameObject gadget;
	public GameObject back;
	public Texture selected;
	public Rect rect;
	public bool firstpass = true;
	
	
	public void Update () {
		if(firstpass){
			firstpass = false;
			rect = new Rect(Screen.width*(transform.position.x) + guiTexture.pixelInset.x, Screen.height*(transform.position.y) + guiTexture.pixelInset.y, guiTexture.pixelInset.width, guiTexture.pixelInset.height);
		}
		
		foreach(Touch touch in Input.touches){
			// Each touch that ends inside during the same frame calls EquipWing again.
			if(rect.Contains(touch.position) && touch.phase == TouchPhase.Ended)
			{
				EquipWing();
				
			}
		}
		
		if(rect.Contains(Input.mousePosition))
		{
			if(Input.GetMouseButton(1)){
				
			}
			// Button 1 is the right mouse button, and it fires on release over the rectangle.
			if(Input.GetMouseButtonUp(1))
			{
				EquipWing();
			}
		}
	}
	
	public void EquipWing(){
		guiTexture.enabled = false;
		gadget.guiTexture.enabled = true;
		back.guiTexture.texture = selected;
		GameObject.FindGameObjectWithTag("Player").SendMessage("Wing");
	}
}
