/*
 * Hides its GUI texture at start until something calls Appear.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {
	
	// use this for initialization
	void Start(){
		guiTexture.enabled = false;
	}

	public void Appear(){
		guiTexture.enabled = true;
	}
	
	void Main () {
	}
}
