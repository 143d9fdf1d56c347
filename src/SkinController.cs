/*
 * Drives a vertically scrolling skin list in which at most one row is expanded to show an equip or
 * buy button and a cost label. Start converts the view rectangle and the first scroll value from a
 * 320-pixel-high layout to real screen pixels. Each Update first lays out every row from the
 * scroll value, then turns touch or mouse-button-1 input into taps and drags. A tap expands,
 * collapses, buys or equips a row, and a drag changes scroll, which the next frame's layout
 * follows. The disable flag, set by Disable and Enable, switches all of this off.
 */
using System;
using UnityEngine;

[Serializable]
public class SkinController : MonoBehaviour
{
	public GameObject reg;
	public Texture extended;
	public Texture small;
	public Rect view;
	public GameObject[] skins;
	public GameObject[] skinDetails;
	/// <summary>
	/// The y of the first row's pixel inset in screen pixels; every other row is placed relative to
	/// the row before it, so changing only this value moves the whole list.
	/// </summary>
	public float scroll;
	public GameObject scrollbar;
	/// <summary>
	/// Screen height divided by 320; every layout constant here is in 320-high units and is
	/// multiplied by this, e.g. 2 on a 640-pixel screen.
	/// </summary>
	public float screenRatio;
	/// <summary>
	/// Index of the expanded row, or -1 when every row is collapsed; it picks the scroll range and
	/// which row gets the large texture and the buttons.
	/// </summary>
	public int numExtended;
	public Texture[] smallDetails;
	public Texture[] extendedDetails;
	/// <summary>
	/// Pointer position and scroll value captured on press; a drag adds the vertical distance from
	/// startpos to scrollpos.
	/// </summary>
	public Vector2 startpos;
	public float scrollpos;
	public float holdTime;
	/// <summary>
	/// True from a press until the pointer has moved more than 10 scaled units, so a release only
	/// counts as a tap while this is still set.
	/// </summary>
	public bool click;
	public GameObject equipbuy;
	public GameObject cost;
	public Texture equipText;
	public Texture buyText;
	public Texture equipTextdown;
	public Texture buyTextdown;
	public Texture[] costTexts;
	/// <summary>
	/// Indexed by skin, parallel to skins, skinDetails and costTexts; only element 1 is read back
	/// from PlayerPrefs in Start.
	/// </summary>
	public bool[] bought;
	public int select = 0;
	public int selection = 0;
	public bool disable = false;
	/// <summary>
	/// Index of the equipped skin, loaded from the character preference; the equip button is hidden
	/// while this row is expanded.
	/// </summary>
	public int skin;
	public virtual void  Start ()
	{
		bought[1] = PlayerPrefs.GetInt("characterBought1", 0) == 1 ? true : false;
		skin = PlayerPrefs.GetInt("character", 0);
		screenRatio = (float)Screen.height/320f;
		// Converts view from design units to pixels so Contains can test raw mouse positions.
		view.x *= screenRatio;
		view.y *= screenRatio;
		view.height *= screenRatio;
		view.width *= screenRatio;
		// Starts collapsed, with the first row at 180 units, the bottom of the collapsed scroll
		// range.
		numExtended = -1;
		scroll = 180 * screenRatio;
	}

	public virtual void  Update ()
	{
		if (!disable)
		{
			int i = 0;
			Rect inset;
			if (numExtended >= 0)
			{
				inset = scrollbar.guiTexture.pixelInset;
				// Maps scroll onto the scrollbar: at scroll 180 units the bar sits at 245 units,
				// and at the expanded range end of 470 units it reaches 245-185 = 60; the
				// collapsed branch divides by 180 because its range only runs to 360.
				inset.y = (245-185*(scroll/screenRatio - 180)/290) * screenRatio;
				scrollbar.guiTexture.pixelInset = inset;
			}
			else
			{
				inset = scrollbar.guiTexture.pixelInset;
				inset.y = (245-185*(scroll/screenRatio - 180)/180) * screenRatio;
				scrollbar.guiTexture.pixelInset = inset;
			}
			// Rows are laid out in index order because each row reads the y its predecessor got
			// earlier in this same pass.
			for (i = 0; i < skins.Length; i++)
			{
				// Collapsed rows stack 70 units below the previous row with a 60-unit height, and
				// their detail texture sits 7 units above the row's y.
				if (i > 0 && i != numExtended)
				{
					inset = skins[i].guiTexture.pixelInset;
					inset.y = skins[i-1].guiTexture.pixelInset.y - 70*screenRatio;
					skins[i].guiTexture.pixelInset = inset;
					inset = skins[i].guiTexture.pixelInset;
					inset.height = 60*screenRatio;
					skins[i].guiTexture.pixelInset = inset;
					skins[i].guiTexture.texture = small;
					inset = skinDetails[i].guiTexture.pixelInset;
					inset.y = skins[i].guiTexture.pixelInset.y + 7*screenRatio;
					skinDetails[i].guiTexture.pixelInset = inset;
				}
				else if (i == 0 && i != numExtended)
				{
					inset = skins[i].guiTexture.pixelInset;
					inset.y = scroll;
					skins[i].guiTexture.pixelInset = inset;
					inset = skins[i].guiTexture.pixelInset;
					inset.height = 60*screenRatio;
					skins[i].guiTexture.pixelInset = inset;
					skins[i].guiTexture.texture = small;
					inset = skinDetails[i].guiTexture.pixelInset;
					inset.y = skins[i].guiTexture.pixelInset.y + 7*screenRatio;
					skinDetails[i].guiTexture.pixelInset = inset;
				}
				else if (i != 0 && i == numExtended)
				{
					inset = skins[i].guiTexture.pixelInset;
					// An expanded row sits 185 units below its predecessor with a 180-unit height,
					// its details 122 units up, and the equip/buy and cost graphics 10 units above
					// its y.
					inset.y = skins[i-1].guiTexture.pixelInset.y - 185*screenRatio;
					skins[i].guiTexture.pixelInset = inset;
					inset = skinDetails[i].guiTexture.pixelInset;
					inset.y = skins[i].guiTexture.pixelInset.y + 122*screenRatio;
					skinDetails[i].guiTexture.pixelInset = inset;
					inset = skins[i].guiTexture.pixelInset;
					inset.height = 180*screenRatio;
					skins[i].guiTexture.pixelInset = inset;
					skins[i].guiTexture.texture = extended;
					inset = equipbuy.guiTexture.pixelInset;
					inset.y = skins[i].guiTexture.pixelInset.y + 10*screenRatio;
					equipbuy.guiTexture.pixelInset = inset;
					inset = cost.guiTexture.pixelInset;
					inset.y = skins[i].guiTexture.pixelInset.y + 10*screenRatio;
					cost.guiTexture.pixelInset = inset;
				}
				else if (i == 0 && i == numExtended)
				{
					inset = skins[i].guiTexture.pixelInset;
					// When the first row is expanded it is placed 100 units below scroll, since it
					// has no predecessor to offset from.
					inset.y = scroll - 100*screenRatio;
					skins[i].guiTexture.pixelInset = inset;
					inset = skinDetails[i].guiTexture.pixelInset;
					inset.y = skins[i].guiTexture.pixelInset.y + 122*screenRatio;
					skinDetails[i].guiTexture.pixelInset = inset;
					inset = skins[i].guiTexture.pixelInset;
					inset.height = 180*screenRatio;
					skins[i].guiTexture.pixelInset = inset;
					skins[i].guiTexture.texture = extended;
					inset = equipbuy.guiTexture.pixelInset;
					inset.y = skins[i].guiTexture.pixelInset.y + 10*screenRatio;
					equipbuy.guiTexture.pixelInset = inset;
					inset = cost.guiTexture.pixelInset;
					inset.y = skins[i].guiTexture.pixelInset.y + 10*screenRatio;
					cost.guiTexture.pixelInset = inset;
				}
			}
			// Looked up by tag every frame so the gem total can be read when a row opens.
			ActivatePause p = (ActivatePause) GameObject.FindGameObjectWithTag("pause").GetComponent(typeof(ActivatePause));
			Vector3 mousePos = Input.mousePosition;
			bool touchdn = false;
			bool touchup = false;
			bool touchMove = false;
			// Touch phases and mouse button 1 set the same three flags, so both inputs take one
			// path.
			foreach (Touch touch in Input.touches)
			{
				if (touch.phase == TouchPhase.Began)
					touchdn = true;
				if (touch.phase == TouchPhase.Ended)
					touchup = true;
				if (touch.phase == TouchPhase.Moved)
					touchMove = true;
			}
			if (Input.GetMouseButtonDown(1))
				touchdn = true;
			if (Input.GetMouseButton(1))
				touchMove = true;
			if (Input.GetMouseButtonUp(1))
				touchup = true;
			if (touchdn)
			{
				startpos = mousePos;
				scrollpos = scroll;
				holdTime = 0;
				click = true;
			}
			// Moving more than 10 units from the press point turns the gesture into a drag, so the
			// later release does not act as a tap.
			if (Vector2.Distance(startpos, mousePos) > 10*screenRatio)
				click = false;
			if (touchup && click)
			{
				click = false;
				if (view.Contains(mousePos))
				{
					for (i = 0; i < skins.Length; i++)
					{
						if(skins[i].guiTexture.pixelInset.Contains(mousePos))
						{
							// A tap on the already expanded row uses its button, or collapses the
							// row when the tap misses the button or the skin is already equipped.
							if (numExtended == i)
							{
								if (equipbuy.guiTexture.pixelInset.Contains(mousePos) && skin != i)
								{
									// An owned skin is equipped by broadcasting SelectChar through
									// the parent's hierarchy; an unowned one is marked owned in
									// bought and its button switches to the equip texture.
									if (bought[i])
									{
										transform.parent.BroadcastMessage("SelectChar", i);
										skin = i;
									}
									else
									{
										bought[i] = true;
										equipbuy.guiTexture.texture = equipText;
										cost.guiTexture.enabled = false;
									}
								}
								else
								{
									numExtended = -1;
									// Collapsing shrinks the allowed range to 180–360 units, so
									// scroll is clamped into it at once.
									scroll = Mathf.Clamp(scroll, 180 * screenRatio, 360 * screenRatio);
									equipbuy.guiTexture.enabled = false;	
									cost.guiTexture.enabled = false;
								}				
							}
							else
							{
								numExtended = i;
								// Scrolls so the newly expanded row is in view, e.g. row 2 gives
								// (2*70+190) = 330 units.
								scroll = (i*70+190) * screenRatio;
								if (skin != i)
									equipbuy.guiTexture.enabled = true;
								else
									equipbuy.guiTexture.enabled = false;
								if (bought[i])
								{
									equipbuy.guiTexture.texture = equipText;
									cost.guiTexture.enabled = false;
								}
								else
								{
									// For an unowned skin, a gem total of at least 20000 shows the
									// buy button and this skin's cost texture and sets the
									// characterBought1 preference to 1; below that only a console
									// message is printed.
									if (p.totalgems >= 20000)
									{
										equipbuy.guiTexture.texture = buyText;
										cost.guiTexture.enabled = true;
										cost.guiTexture.texture = costTexts[i];
										PlayerPrefs.SetInt("characterBought1", 1);
									}
									else
										print ("you broke bitch");
								}
							}
						}
					}
				}
			}
			
			if (view.Contains(mousePos))
			{
				if (touchMove)
				{
					if (numExtended >= 0)
					{
						// Adds the vertical pointer movement since the press to the scroll value
						// saved then, clamped to 180–470 units with a row expanded.
						scroll = Mathf.Clamp(scrollpos + (mousePos.y - startpos.y), 180 * screenRatio, 470 * screenRatio);
					}
					else
					{
						scroll = Mathf.Clamp(scrollpos + (mousePos.y - startpos.y), 180 * screenRatio, 360 * screenRatio);
					}
					// Checks only row indices 0 to 4; the button shows its pressed texture while a
					// still-valid tap is over it, and each height is a third of the texture height
					// scaled to the screen.
					for(i = 0; i < 5; i++)
					{
						if (numExtended == i)
						{
							if (equipbuy.guiTexture.pixelInset.Contains(mousePos) && click)
							{
								if (bought[i])
								{
									equipbuy.guiTexture.texture = equipTextdown;
									inset = equipbuy.guiTexture.pixelInset;
									inset.height = equipTextdown.height*screenRatio/3;
									equipbuy.guiTexture.pixelInset = inset;
								}
								else
								{
									equipbuy.guiTexture.texture = buyTextdown;
									inset = equipbuy.guiTexture.pixelInset;
									inset.height = buyTextdown.height*screenRatio/3;
									equipbuy.guiTexture.pixelInset = inset;
								}
							}
							else
							{
								if (bought[i])
								{
									equipbuy.guiTexture.texture = equipText;
									inset = equipbuy.guiTexture.pixelInset;
									inset.height = equipText.height*screenRatio/3;
									equipbuy.guiTexture.pixelInset = inset;
								}
								else
								{
									equipbuy.guiTexture.texture = buyText;
									inset = equipbuy.guiTexture.pixelInset;
									inset.height = buyText.height*screenRatio/3;
									equipbuy.guiTexture.pixelInset = inset;
								}
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Called through BroadcastMessage from SwitchShop to stop all layout and input handling in
	/// Update.
	/// </summary>
	public virtual void  Disable (){
		disable = true;
	}
	public virtual void  Enable (){
		disable = false;
	}
	public virtual void  Main (){}
}
