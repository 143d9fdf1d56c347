/*
 * Turns a GUITexture into a button. Go arms and shows it. While armed, each Update checks for a
 * finished touch or a release of mouse button 1 with the pointer inside the pixel inset. On a hit
 * it shows the clicked texture and calls Unload, which disarms and asks the title screen to
 * reload.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class MenuButton : MonoBehaviour
{
	public bool go;

	public TitleScreenController main;

	public Texture clicked;

	public Texture reg;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (go)
		{
			Vector3 position = Input.mousePosition;
			bool released = false;
			Touch[] touches = Input.touches;
			for (int i = 0; i < touches.Length; i++)
			{
				if (touches[i].phase == TouchPhase.Ended)
				{
					released = true;
				}
			}
			// Button 1 is the secondary mouse button, so a primary click alone does not trigger
			// it.
			if (Input.GetMouseButtonUp(1))
			{
				released = true;
			}
			if (released && guiTexture.pixelInset.Contains(position))
			{
				guiTexture.texture = clicked;
				Unload();
			}
		}
	}

	public virtual void Go()
	{
		go = true;
		guiTexture.texture = reg;
		guiTexture.enabled = true;
	}

	public virtual void Unload()
	{
		go = false;
		main.Reload();
	}

	public virtual void Stop()
	{
		go = false;
		guiTexture.enabled = false;
	}

	public virtual void Main()
	{
	}
}
