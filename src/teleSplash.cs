using UnityEngine;

public class TeleSplash : MonoBehaviour {
	
	//splash magic
	public bool paused;
	public float life;
	public bool telesplash;
	
	public void Update() {
		// Here paused means the banner is showing; nothing happens until SplashTeleport sets it.
		if (paused) {
		//reduce display time
		life = Mathf.Max(life-Time.deltaTime, 0);
		//slide picture in
		float slide = Mathf.Max((Screen.width-guiTexture.pixelInset.width)/2,guiTexture.pixelInset.x- guiTexture.pixelInset.x*0.9f*Time.deltaTime*3f);
		Rect inset = guiTexture.pixelInset;
		inset.x = slide;
		guiTexture.pixelInset = inset;
		
		//disable the display if it's done
		if (telesplash && life == 0) {
			telesplash = false;
			inset = guiTexture.pixelInset;
			inset.x = Screen.width;
			guiTexture.pixelInset = inset;
			// The banner ends the game pause itself after its two seconds, then parks off the
			// right edge.
			GameObject.FindGameObjectWithTag("pause").SendMessage("EndPause");
			paused = false;
		}
		}
	}
	
	//give it a callback for starting the display
	public void SplashTeleport() {
		life = 2;
		paused = true;
		telesplash = true;
	}
}
