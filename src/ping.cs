using UnityEngine;

/// <summary>
/// Grows a ring from zero to about 250 screen-scaled pixels over half a second while fading it out,
/// then hides itself until pinged again.
/// </summary>
public class Ping : MonoBehaviour {
	//this thing is the simplest
	public float life;
	public float size;
	public float transparency;
	public Vector2 position;
	public bool done;
	public float ratio;
	
	//set the size ratio
	public void Start() {
		// Scales the ring to a 640-pixel-tall reference screen, so on a 1280-tall screen it
		// reaches 500 pixels.
		ratio = Screen.height/640f;
	}
	
	//if we're not done yet
	public void Update() {
		if (!done) {
			//calculate its size in this frame and resize and reposition it
			guiTexture.enabled = true;
			life -= Time.deltaTime;
			// Size is zero at life 0.5 and 250*ratio at life 0, centred on position by the inset
			// offsets below.
			size = (0.5f-life)*500*ratio;
			Rect inset = guiTexture.pixelInset;
			inset.width = size;
			inset.height = size;
			inset.x = position.x-size/2;
			inset.y = position.y-size/2;
			guiTexture.pixelInset = inset;
			//alpha channel goes away eventually
			transparency = life*2;
			Color colour = guiTexture.color;
			colour.a = transparency;
			guiTexture.color = colour;
			
			if (life <= 0) {
				guiTexture.enabled = false;
				done = true;
			}
		}
	}
	
	//ping at a specific spot
	public void PingHere(Vector2 pos) {
		// A ping arriving while one is still running is ignored rather than restarting it.
		if (done) {
			done = false;
			position = pos;
			life = 0.5f;
			transparency = 1;
		}
	}
}
