/*
 * Menu shop button that reacts only outside a game while noscreen is set. It uses the same touch
 * and secondary-mouse hit test, and the same pressed-texture rescaling, as the play button, but
 * makes no press sounds. A release inside calls Shop, which spawns the shop prefab, plays Click2
 * and broadcasts Disable from the object tagged "pause".
 */
using System;
using Boo.Lang;
using UnityEngine;


[Serializable]
public class clickShop : MonoBehaviour
{
	public bool firstpass;
	public Texture reg;
	public Texture uptext;
	public Texture downtext;
	public bool inGame;
	public GameObject shop;
	public bool noscreen;
	public Rect rect;
	public bool clicked;
	public bool noise;

	public clickShop()
	{
		this.firstpass = true;
	}

	public virtual void Start()
	{
		this.noscreen = true;
		Vector3 position = this.transform.position;
		// Only x is reset to 0; y and z keep their scene values.
		position.x = 0;
		this.transform.position = position;
	}

	public virtual void Update()
	{
		if (!this.inGame && this.noscreen)
		{
			bool touched = false;
			bool touchEnded = false;
			foreach (Touch touch in Input.touches)
			{
				if (this.guiTexture.pixelInset.Contains(touch.position))
				{
					touched = true;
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
				// Height follows the 640-pixel reference height, as in the play button.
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
			if (touchEnded)
			{
				this.Shop();
			}
		}
		else
		{
			this.guiTexture.texture = this.reg;
		}
	}

	public virtual void Shop()
	{
		UnityEngine.Object.Instantiate(this.shop, Vector3.zero, Quaternion.identity);
		GameObject.FindGameObjectWithTag("pause").SendMessage("Click2");
		// BroadcastMessage reaches the "pause" object and all its children, switching their input
		// off while the shop is open.
		GameObject.FindGameObjectWithTag("pause").BroadcastMessage("Disable");
	}

	public virtual void Disable()
	{
		this.noscreen = false;
	}

	public virtual void Enable()
	{
		this.noscreen = true;
	}

	public virtual void OutGame()
	{
		this.inGame = false;
	}

	public virtual void InGame()
	{
		this.inGame = true;
	}

	public virtual void Main()
	{
	}
}
