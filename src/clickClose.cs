/*
 * On each frame while appear is set, it rebuilds the hit rectangle and resets the texture to up.
 * It merges touch phases and right-mouse-button state into began, held and ended flags. It then
 * shows down or sends Remove, depending on where the press started and where the pointer is now.
 */
#pragma warning disable 109

using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Button that sends "Remove" to its parent when a press both starts and ends inside it, where it
/// is drawn: its pixel inset offset by its screen position. It only reacts while appear is set.
/// </summary>
[Serializable]
public class clickClose : MonoBehaviour
{
	public Rect rect = new Rect();

	public Texture up;

	public Texture down;

	public bool firstpass;

	public Vector2 startpos = new Vector2();

	public bool click;

	public bool appear;

	public clickClose()
	{
		firstpass = true;
	}

	public virtual void Update()
	{
		if (appear)
		{
			bool wasClick = click;
			click = false;
			// The screen position is a fraction times the screen size, plus the inset: x 0.5 on an
			// 800-pixel screen with inset x -32 gives a left edge of 368.
			rect = new Rect(
				Screen.width * transform.position.x + GetComponent<GUITexture>().pixelInset.x,
				Screen.height * transform.position.y + GetComponent<GUITexture>().pixelInset.y,
				GetComponent<GUITexture>().pixelInset.width,
				GetComponent<GUITexture>().pixelInset.height);
			GetComponent<GUITexture>().texture = up;
			Vector2 pointer = Input.mousePosition;
			bool began = false;
			bool held = false;
			bool ended = false;
			int i = 0;
			Touch[] touches = Input.touches;
			int length = touches.Length;
			// Any touch in the matching phase sets a flag, but the position tested below is always
			// Input.mousePosition.
			while (i < length)
			{
				if (touches[i].phase == TouchPhase.Began)
				{
					began = true;
				}
				if (touches[i].phase == TouchPhase.Ended)
				{
					ended = true;
				}
				if (touches[i].phase == TouchPhase.Moved || touches[i].phase == TouchPhase.Stationary)
				{
					held = true;
				}
				i++;
			}
			// Mouse button 1 is the right button in Unity.
			if (Input.GetMouseButtonDown(1))
			{
				began = true;
			}
			if (Input.GetMouseButton(1))
			{
				held = true;
			}
			if (Input.GetMouseButtonUp(1))
			{
				ended = true;
			}
			if (began)
			{
				startpos = pointer;
				// click is true only on the frame a press begins, since it is cleared at the top
				// of every active frame.
				click = true;
			}
			if (held)
			{
				if (rect.Contains(pointer))
				{
					if (rect.Contains(startpos))
					{
						GetComponent<GUITexture>().texture = down;
					}
				}
			}
			if (ended)
			{
				if (rect.Contains(pointer))
				{
					if (rect.Contains(startpos))
					{
						// Needs a parent transform to receive Remove.
						transform.parent.SendMessage("Remove");
					}
				}
			}
		}
	}

	public virtual void Appear()
	{
		appear = true;
		GetComponent<GUITexture>().enabled = true;
	}

	public virtual void StopNow()
	{
		GetComponent<GUITexture>().enabled = false;
		appear = false;
	}

	public virtual void Main()
	{
	}
}
