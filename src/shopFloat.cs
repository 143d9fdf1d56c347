/*
 * Lays out one shop item in a horizontal carousel. The item's own texture, a shadow and a price
 * label are all centred on one x and scaled together. Each frame, Update derives that x from the
 * shared offset pos and the item's slot num, and shrinks items the further they are from screen
 * centre. It then places the shadow below and the price around the height given to SetHeight.
 */
using UnityEngine;

public class shopFloat : MonoBehaviour {
	public GUITexture shadow;
	public GUITexture price;
	public int num;
	public float pos;
	public float ratio;
	public float xloc;
	public float size;
	public float smallestSize;
	public float biggestSize;
	public float height;
	
	public void Start() {
		// Sizes are scaled from a 768-pixel reference width.
		ratio = Screen.width/768f;
		smallestSize = 0.25f;
		biggestSize = 1f;
	}
	
	public void Update() { //should calculate its own display coordinates based on pos
		// Slots are spaced one scaled texture width apart: with a 768-wide screen, texture width
		// 200, num 1 and pos 0, xloc = 384+200 = 584.
		xloc = pos + Screen.width/2 + guiTexture.texture.width*ratio*num;
		// Scale drops by 2 per screen width of distance from centre, clamped to 0.25..1; in that
		// example, 1-200/768*2 gives about 0.48.
		size = Mathf.Clamp(1-Mathf.Abs(xloc-Screen.width/2f)/Screen.width*2, smallestSize, biggestSize);
		
		Rect inset = guiTexture.pixelInset;
		inset.width = size*guiTexture.texture.width*ratio;
		inset.height = size*guiTexture.texture.height*ratio;
		guiTexture.pixelInset = inset;
		
		Rect shadowInset = shadow.pixelInset;
		shadowInset.width = size*shadow.texture.width*ratio;
		shadowInset.height = size*shadow.texture.height*ratio;
		shadow.pixelInset = shadowInset;
		
		Rect priceInset = price.pixelInset;
		priceInset.width = size*price.texture.width*ratio;
		priceInset.height = size*price.texture.height*ratio;
		price.pixelInset = priceInset;
		
		// Widths are set first so each x can centre its texture on xloc using the new width.
		inset = guiTexture.pixelInset;
		inset.x = xloc-inset.width/2;
		guiTexture.pixelInset = inset;
		shadowInset = shadow.pixelInset;
		shadowInset.x = xloc-shadowInset.width/2;
		shadow.pixelInset = shadowInset;
		priceInset = price.pixelInset;
		priceInset.x = xloc-priceInset.width/2;
		price.pixelInset = priceInset;
		
		shadowInset = shadow.pixelInset;
		// The shadow hangs 25 scaled pixels plus its own scaled height below height, while the
		// price is centred vertically on height.
		shadowInset.y = height-25*ratio-size*(shadow.texture.height*ratio);
		shadow.pixelInset = shadowInset;
		priceInset = price.pixelInset;
		priceInset.y = height-size*(price.texture.height/2f*ratio);
		price.pixelInset = priceInset;
	}
	
	public void SetPos(float val) {
		pos = val;
	}
	
	public void Bought() {
		price.guiTexture.enabled = false;
	}
	
	/// <summary>
	/// All three get the raw height here, but Update recomputes the shadow and price y every frame;
	/// only the item texture keeps this value directly.
	/// </summary>
	public void SetHeight(float val) {
		height = val;
		Rect shadowInset = shadow.pixelInset;
		shadowInset.y = height;
		shadow.pixelInset = shadowInset;
		Rect priceInset = price.pixelInset;
		priceInset.y = height;
		price.pixelInset = priceInset;
		Rect inset = guiTexture.pixelInset;
		inset.y = height;
		guiTexture.pixelInset = inset;
	}
}
