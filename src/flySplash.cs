using UnityEngine;

public class flySplash : MonoBehaviour {
	
	public bool paused;
	public float life;
	public bool telesplash;
	
	public void Start() {
		
	}
		
	public void Update() {
		if (paused) {
		//reduce display time
		life = Mathf.Max(life-Time.deltaTime, 0);
		//slide picture in
		float slide = Mathf.Max((Screen.width-guiTexture.pixelInset.width)/2,guiTexture.pixelInset.x- guiTexture.pixelInset.x*0.9f*Time.deltaTime*4f);
		Rect inset = guiTexture.pixelInset;
		inset.x = slide;
		guiTexture.pixelInset = inset;
		
		//disable the display if it's done
		if (telesplash && life == 0) {
			telesplash = false;
			inset = guiTexture.pixelInset;
			inset.x = Screen.width;
			guiTexture.pixelInset = inset;
			GameObject.FindGameObjectWithTag("pause").SendMessage("EndPause");
			paused = false;
		}
		}
	}
	
	//give it a callback for starting the display
	public void SplashFly() {
		// Shows for one and a half seconds.
		life = 1.5f;
		paused = true;
		telesplash = true;
	}
}
