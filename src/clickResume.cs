/*
 * Pause-menu resume button with the same gating and press handling as the quit button, except that
 * a release inside sends EndPause to the object tagged "pause". It is shown only while in a game,
 * paused and not under a splash. Its hit area is built once, on the first paused frame.
 */
using System;
using Boo.Lang;
using UnityEngine;


[Serializable]
public class clickResume : MonoBehaviour
{
	public Texture pause;
	public Texture down;
	public Rect rect;
	public bool firstpass;
	public bool paused;
	public bool inGame;
	public float ratio;
	public bool clicked;
	public bool splash;

	public clickResume()
	{
		this.firstpass = true;
	}

	public virtual void Start()
	{
		this.ratio = (float)Screen.height / 960F;
		this.guiTexture.enabled = false;
	}

	public virtual void Update()
	{
		if (this.inGame && this.paused && !this.splash)
		{
			this.guiTexture.enabled = true;
			bool wasClicked = this.clicked;
			this.clicked = false;
			this.guiTexture.texture = this.pause;
			if (this.firstpass)
			{
				this.firstpass = false;
				// The hit area is twice the inset in each direction and starts half a size
				// earlier, so it reaches half the button's size beyond every edge. Position x 0.5,
				// inset x -50 and width 100 on a 640-wide screen give x 220 and width 200,
				// covering 220 to 420.
				this.rect = new Rect((float)Screen.width * this.transform.position.x + this.guiTexture.pixelInset.x - this.guiTexture.pixelInset.width * 0.5F, (float)Screen.height * this.transform.position.y + this.guiTexture.pixelInset.y - this.guiTexture.pixelInset.height * 0.5F, this.guiTexture.pixelInset.width * 2F, this.guiTexture.pixelInset.height * 2F);
			}
			bool touched = false;
			bool touchEnded = false;
			foreach (Touch touch in Input.touches)
			{
				if (this.rect.Contains(touch.position))
				{
					touched = true;
					if (touch.phase == TouchPhase.Ended)
					{
						touchEnded = true;
					}
				}
			}
			if (this.rect.Contains(Input.mousePosition))
			{
				if (Input.GetMouseButton(1))
				{
					touched = true;
				}
				if (Input.GetMouseButtonUp(1))
				{
					touchEnded = true;
				}
			}
			if (touched)
			{
				this.guiTexture.texture = this.down;
				// Click is sent only on the frame the press starts.
				if (!wasClicked)
				{
					GameObject.FindGameObjectWithTag("pause").SendMessage("Click");
				}
				this.clicked = true;
			}
			else
			{
				this.guiTexture.texture = this.pause;
			}
			if (touchEnded)
			{
				GameObject.FindGameObjectWithTag("pause").SendMessage("EndPause");
			}
			if (!clicked)
			{
				if (wasClicked)
				{
					GameObject.FindGameObjectWithTag("pause").SendMessage("Click2");
				}
			}
		}
		else
		{
			this.guiTexture.enabled = false;
		}
	}

	public virtual void InGame()
	{
		this.inGame = true;
		this.guiTexture.enabled = true;
	}

	public virtual void OutGame()
	{
		this.inGame = false;
		this.guiTexture.enabled = false;
	}

	public virtual void Pause()
	{
		this.paused = true;
	}

	public virtual void Resume()
	{
		// Resume also clears splash, so the next pause shows the button again.
		this.paused = false;
		this.splash = false;
	}

	public virtual void Splash()
	{
		this.splash = true;
	}

	public virtual void Main()
	{
	}
}
