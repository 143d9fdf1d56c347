/*
 * Places a GUIText's pixel offset once, at Start, using the same 768-pixel-wide reference and
 * anchor scheme as the texture fitter, but with wid and hei supplied by hand instead of a texture
 * size. Offsets scale by screen width over 768, and the text's size is not changed.
 */
using System;
using Boo.Lang;
using UnityEngine;


[Serializable]
public class fitText : MonoBehaviour
{
	public double inX;
	public double inY;
	public float wid;
	public float hei;
	public double ratio;
	public bool top;
	public orient orien;
	
	public fitText()
	{
		this.top = false;
	}

	public virtual void Start()
	{
		// Height plays no part in the scale, so screens of the same width get the same sizes
		// whatever their height.
		this.ratio = (float)Screen.width / 768F;
		Vector2 offset = this.guiText.pixelOffset;
		orient anchor = this.orien;
		// DEFLT, FILL and any other anchor fall through every branch and leave the offset
		// unchanged.
		if (anchor == orient.BOTL)
		{
			offset.y = (float)(this.inY * this.ratio);
			offset.x = (float)(this.inX * this.ratio);
		}
		else
		{
			if (anchor == orient.BOTR)
			{
				offset.y = (float)(this.inY * this.ratio);
				offset.x = (float)((double)Screen.width - (this.inX + this.wid) * this.ratio);
			}
			else
			{
				if (anchor == orient.BOTC)
				{
					offset.y = (float)(this.inY * this.ratio);
					offset.x = (float)((double)(Screen.width / 2) - (double)this.wid * this.ratio / 2.0 + this.inX * this.ratio);
				}
				else
				{
					if (anchor == orient.TOPL)
					{
						offset.y = (float)((double)Screen.height - (this.inY + this.hei) * this.ratio);
						offset.x = (float)(this.inX * this.ratio);
					}
					else
					{
						if (anchor == orient.TOPR)
						{
							offset.y = (float)((double)Screen.height - (this.inY + this.hei) * this.ratio);
							// Example: on a 768x1024 screen the ratio is 1, so inX 20, inY 10, wid
							// 100 and hei 30 give an offset of (648, 984).
							offset.x = (float)((double)Screen.width - (this.inX + this.wid) * this.ratio);
						}
						else
						{
							if (anchor == orient.TOPC)
							{
								offset.y = (float)((double)Screen.height - (this.inY + this.hei) * this.ratio);
								offset.x = (float)((double)(Screen.width / 2) - (double)this.wid / 2.0 * this.ratio + this.inX * this.ratio);
							}
							else
							{
								if (anchor == orient.CENT)
								{
									offset.y = (float)((double)(Screen.height / 2) - (double)this.hei / 2.0 * this.ratio + this.inY * this.ratio);
									offset.x = (float)((double)(Screen.width / 2) - (double)this.wid / 2.0 * this.ratio + this.inX * this.ratio);
								}
							}
						}
					}
				}
			}
		}
		this.guiText.pixelOffset = offset;
	}

	public virtual void Main()
	{
	}
}
