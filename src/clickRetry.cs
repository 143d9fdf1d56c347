/*
 * Pause-menu retry button. While in a game and paused, it shows the pause texture and sends Reset
 * to the object tagged "pause" when a touch ends, or the secondary mouse button is released,
 * inside its rectangle. It has no pressed look and no click sounds, and Start hides it until
 * InGame.
 */
using System;
using Boo.Lang;
using UnityEngine;


[Serializable]
public class clickRetry : MonoBehaviour
{
	public Texture reg;
	public Texture pause;
	public Rect rect;
	public bool firstpass;
	public bool paused;
	public bool inGame;

	public clickRetry()
	{
		this.firstpass = true;
	}

	public virtual void Start()
	{
		this.guiTexture.enabled = false;
	}

	public virtual void Update()
	{
		if (this.inGame && this.paused)
		{
			this.guiTexture.texture = this.pause;
			if (this.firstpass)
			{
				this.firstpass = false;
				this.rect = new Rect((float)Screen.width * this.transform.position.x + this.guiTexture.pixelInset.x, (float)Screen.height * this.transform.position.y + this.guiTexture.pixelInset.y, this.guiTexture.pixelInset.width, this.guiTexture.pixelInset.height);
			}
			foreach (Touch touch in Input.touches)
			{
				if (this.rect.Contains(touch.position))
				{
					if (touch.phase == TouchPhase.Ended)
					{
						// Reset is sent once for each touch that ends inside the rectangle, so two
						// touches ending in the same frame send it twice.
						GameObject.FindGameObjectWithTag("pause").SendMessage("Reset");
					}
				}
			}
			if (this.rect.Contains(Input.mousePosition))
			{
				if (Input.GetMouseButtonUp(1))
				{
					GameObject.FindGameObjectWithTag("pause").SendMessage("Reset");
				}
			}
		}
		else
		{
			this.guiTexture.texture = this.reg;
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
	}

	public virtual void Main()
	{
	}
}
