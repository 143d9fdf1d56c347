/*
 * Positions and sizes a GUITexture once, at Start, from a layout made for a 768-pixel-wide,
 * 1136-pixel-tall screen. All offsets and sizes are scaled by screen width over 768, and the orien
 * anchor picks which screen edge or centre inX and inY are measured from.
 */
using System;
using Boo.Lang;
using UnityEngine;


[Serializable]
public class fit : MonoBehaviour
{
	public double inX;
	public double inY;
	public double ratio;
	public bool top = false;
	public orient orien;
	public float shrink;

	public fit()
	{
	}

	public virtual void Start()
	{
		this.ratio = (float)Screen.width / 768F;
		Rect inset = this.guiTexture.pixelInset;
		// top keeps the inset's distance from the top of the 1136 reference; otherwise the layout
		// is centred vertically. Every anchor except DEFLT and FILL overwrites this y below.
		if (this.top)
		{
			inset.y = (float)Screen.height - (1136f - inset.y);
		}
		else
		{
			inset.y = inset.y + (-1136 + Screen.height)/2f; //center vertically
		}
		// shrink enlarges rather than shrinks: a value of 0.5 makes the texture 1.5 times its
		// size.
		float width = this.guiTexture.texture.width * (this.shrink + 1F);
		float height = this.guiTexture.texture.height * (this.shrink + 1F);
		orient anchor = this.orien;
		if (anchor == orient.BOTL)
		{
			inset.y = (float)(this.inY * this.ratio);
			inset.x = (float)(this.inX * this.ratio);
		}
		else
		{
			if (anchor == orient.BOTR)
			{
				inset.y = (float)(this.inY * this.ratio);
				// Example: a 1536-wide screen gives ratio 2, and inX 10 with width 100 put x at
				// 1536 - 110 * 2 = 1316, so the right edge sits 20 pixels from the screen edge.
				inset.x = (float)((double)Screen.width - (this.inX + width) * this.ratio);
			}
			else
			{
				if (anchor == orient.BOTC)
				{
					inset.y = (float)(this.inY * this.ratio);
					inset.x = (float)((double)(Screen.width / 2f) - (double)width * this.ratio / 2.0 + this.inX * this.ratio);
				}
				else
				{
					if (anchor == orient.TOPL)
					{
						inset.y = (float)((double)Screen.height - (this.inY + height) * this.ratio);
						inset.x = (float)(this.inX * this.ratio);
					}
					else
					{
						if (anchor == orient.TOPR)
						{
							inset.y = (float)((double)Screen.height - (this.inY + height) * this.ratio);
							inset.x = (float)((double)Screen.width - (this.inX + width) * this.ratio);
						}
						else
						{
							if (anchor == orient.TOPC)
							{
								inset.y = (float)((double)Screen.height - (this.inY + height) * this.ratio);
								// Screen.width / 2 here is integer division, so odd widths lose
								// half a pixel, unlike the 2f used for BOTC.
								inset.x = (float)((double)(Screen.width / 2) - (double)width / 2.0 * this.ratio + this.inX * this.ratio);
							}
							else
							{
								if (anchor == orient.CENT)
								{
									inset.y = (float)((double)(Screen.height / 2) - (double)height / 2.0 * this.ratio + this.inY * this.ratio);
									inset.x = (float)((double)(Screen.width / 2) - (double)width / 2.0 * this.ratio + this.inX * this.ratio);
								}
								else
								{
									if (anchor == orient.DEFLT)
									{
										print(this.name);
									}
									else
									{
										if (anchor == orient.FILL)
										{
											inset.y = 0;
											inset.x = 0;
										}
									}
								}
							}
						}
					}
				}
			}
		}
		inset.width = (float)((double)width * this.ratio + 1.0);
		inset.height = (float)((double)height * this.ratio + 1.0);
		this.guiTexture.pixelInset = inset;
	}

	public virtual void MoveToZ(float z)
	{
		print("moved");
		Vector3 position = this.transform.position;
		position.z = z;
		this.transform.position = position;
	}

	public virtual void Main()
	{
	}
}
