/*
 * Appear and StopNow enable and disable this object's GUI texture.
 */
using UnityEngine;

public class MakeAppear : MonoBehaviour {
	
	public void Appear(){
		guiTexture.enabled = true;
	}
	
	public void StopNow(){
		guiTexture.enabled = false;
	}
}
