/*
 * Menu play button that works only while not in a game and while noscreen is set. Each frame it
 * hit-tests touches and the secondary mouse button against the GUITexture's pixel inset, shows the
 * pressed or released texture, and reports presses, releases and plays to the object tagged
 * "pause". InGame and OutGame hide and reshow it, and Disable and Enable switch its input off and
 * on.
 */
using System;
using Boo.Lang;
using UnityEngine;


[Serializable]
public class clickPlay : MonoBehaviour
{
	public bool firstpass;
	public Texture reg;
	public Texture uptext;
	public Texture downtext;
	public bool inGame;
	public bool noscreen;
	public Rect rect;
	public int down;
	public int up;
	public bool clicked;

	public clickPlay()
	{
		this.firstpass = true;
	}

	public virtual void Start()
	{
		this.noscreen = true;
		Rect inset = this.guiTexture.pixelInset;
		// Height scales from a 640-pixel reference height, so a 100-pixel texture on a 1280-pixel
		// screen gets a 200-pixel inset.
		inset.height = this.uptext.height * (float)Screen.height / 640F;
		this.guiTexture.pixelInset = inset;
	}

	public virtual void Update()
	{
		if (!this.inGame && this.noscreen)
		{
			// clicked holds last frame's pressed state so that the press and release edges can be
			// found below.
			bool wasClicked = this.clicked;
			this.clicked = false;
			bool touched = false;
			bool touchEnded = false;
			foreach (Touch touch in Input.touches)
			{
				if (this.guiTexture.pixelInset.Contains(touch.position))
				{
					touched = true;
					this.clicked = true;
					if (touch.phase == TouchPhase.Ended)
					{
						touchEnded = true;
					}
				}
			}
			if (this.guiTexture.pixelInset.Contains(Input.mousePosition))
			{
				if (Input.GetMouseButton(1))
				{
					this.clicked = true;
					touched = true;
				}
				if (Input.GetMouseButtonUp(1))
				{
					touchEnded = true;
				}
			}
			if (touched)
			{
				this.guiTexture.texture = this.downtext;
				Rect inset = this.guiTexture.pixelInset;
				inset.height = this.downtext.height * (float)Screen.height / 640F;
				this.guiTexture.pixelInset = inset;
			}
			else
			{
				this.guiTexture.texture = this.uptext;
				Rect inset = this.guiTexture.pixelInset;
				inset.height = this.uptext.height * (float)Screen.height / 640F;
				this.guiTexture.pixelInset = inset;
			}
			// Release edge: pressed last frame but not now sends Click2. The press edge below
			// sends Click, so at most one of the two fires in a frame.
			if (!clicked)
			{
				if (wasClicked)
				{
					GameObject.FindGameObjectWithTag("pause").SendMessage("Click2");
				}
			}
			if ((this.clicked && !wasClicked))
			{
				GameObject.FindGameObjectWithTag("pause").SendMessage("Click");
			}
			if (touchEnded)
			{
				this.Play();
			}
		}
		else
		{
			this.guiTexture.texture = this.reg;
		}
	}

	public virtual void Play()
	{
		GameObject.FindGameObjectWithTag("pause").SendMessage("EnterGame");
	}

	public virtual void InGame()
	{
		// Saved equipment indices default to 5 when nothing is stored under either key.
		GameObject.FindGameObjectWithTag("Player").SendMessage("EquipAll", new int[] { PlayerPrefs.GetInt("equipsEvo0", 5), PlayerPrefs.GetInt("equipsEvo1", 5) });
		GameObject.FindGameObjectWithTag("Player").SendMessage("LoadSkin");
		GameObject.FindGameObjectWithTag("pause").SendMessage("EndPause");
		this.inGame = true;
		this.guiTexture.enabled = false;
	}

	public virtual void OutGame()
	{
		this.inGame = false;
		this.guiTexture.enabled = true;
	}

	public virtual void Disable()
	{
		this.noscreen = false;
	}

	public virtual void Enable()
	{
		this.noscreen = true;
	}

	public virtual void Main()
	{
	}
}
