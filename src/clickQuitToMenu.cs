/*
 * Pause-menu button that quits to the menu. It is drawn and takes input only while in a game,
 * paused and not under a splash, and is hidden otherwise. Touches and the secondary mouse button
 * are tested against a screen rectangle built once. A press edge sends Click, a release inside
 * sends QuickQuit, and a release edge sends Click2, all to the object tagged "pause". Pause,
 * Resume and Splash only set the flags that gate this.
 */
using System;
using Boo.Lang;
using UnityEngine;


[Serializable]
public class clickQuitToMenu : MonoBehaviour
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

	public clickQuitToMenu()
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
				// The rectangle is built only on the first paused frame, so later screen size
				// changes are not picked up. The anchor is treated as a screen fraction plus the
				// inset offset: position (0.5, 0.5) and inset (-50, -20, 100, 40) on a 640x960
				// screen give (270, 460, 100, 40).
				this.rect = new Rect((float)Screen.width * this.transform.position.x + this.guiTexture.pixelInset.x, (float)Screen.height * this.transform.position.y + this.guiTexture.pixelInset.y, this.guiTexture.pixelInset.width, this.guiTexture.pixelInset.height);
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
				GameObject.FindGameObjectWithTag("pause").SendMessage("QuickQuit");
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
