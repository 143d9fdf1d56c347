/*
 * Shows a GUITexture flash for a collision. CollisionDetected resets it to startSize and
 * startAlpha at the given position. Each unpaused Update then grows it around that point and fades
 * it until alpha reaches 0. Alpha is kept on a 0–100 scale and divided by 100 for the colour.
 */
using System;
using UnityEngine;

[Serializable]
public class points : MonoBehaviour
{
	public virtual void Start ()
	{
		this.hit = false;
		this.colourAlpha = 0f;
		guiTexture.color = new Color(1f, 1f, 1f, this.colourAlpha / 100f);
	}

	public virtual void Update ()
	{
		if (!this.paused && this.hit) {
			// Sizes scale with Screen.width / 480, and growth is per frame, not per second: at
			// width 960, rateGrow 3 adds 6 pixels a frame up to sizeCap × 2. A startSize of 0
			// never grows.
			if (!(guiTexture.pixelInset.width >= this.sizeCap * Screen.width / 480)) {
				if (!(guiTexture.pixelInset.width <= 0)) {
					var inset = guiTexture.pixelInset;
					inset.width = inset.width + 1 * this.rateGrow * Screen.width / 480;
					inset.height = inset.height + 1 * this.rateGrow * Screen.width / 480;
					inset.x = this.pos.x - (inset.width + Screen.width) / 2;
					inset.y = this.pos.y - (inset.height + Screen.height) / 2;
					guiTexture.pixelInset = inset;
				}
			}
			// The fade is per second: rateAlpha 0.4 removes 100 a second, so startAlpha 100
			// vanishes in about 1 s.
			this.colourAlpha = this.colourAlpha - this.rateAlpha * Time.deltaTime * 250;
			guiTexture.color = new Color(1f, 1f, 1f, this.colourAlpha / 100f);
			if (!(this.colourAlpha > 0)) {
				this.hit = false;
			}
		}
	}

	public virtual void CollisionDetected (Vector3 vect)
	{
		var inset = guiTexture.pixelInset;
		inset.width = this.startSize;
		inset.height = this.startSize;
		guiTexture.pixelInset = inset;
		this.pos = vect;
		if (this.staticHeight) {
			// This uses integer math, so a 480-pixel-high screen gives 288.
			this.pos.y = Screen.height * 3 / 5;
		}
		this.hit = true;
		this.colourAlpha = (float)this.startAlpha;
		guiTexture.color = new Color(1f, 1f, 1f, this.colourAlpha / 100f);
	}

	public virtual void ChangeImage (int number)
	{
		guiTexture.texture = this.textures[number];
	}

	public virtual void Pause ()
	{
		this.paused = true;
	}

	public virtual void Resume ()
	{
		this.paused = false;
	}

	public virtual void Main ()
	{
	}

	public bool hit = default(bool);

	public Vector3 pos = default(Vector3);

	public float colourAlpha = default(float);

	public float ratio = default(float);

	public bool rotate = default(bool);

	public int startAlpha = default(int);

	public Texture2D[] textures = default(Texture2D[]);

	public float rateAlpha = default(float);

	public float rateGrow = default(float);

	public float startSize = default(float);

	public float sizeCap = default(float);

	public bool staticHeight = default(bool);

	public string message = default(string);

	public bool paused = default(bool);
}
