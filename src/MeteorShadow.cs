/*
 * Draws a meteor's ground shadow. SetLoc puts it at height 0 and shows it, SetHeight blinks it
 * between the flash and reg materials as the height changes, and Impact hides it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class MeteorShadow : MonoBehaviour
{
	public float scale;

	public bool scaled;

	public Material flash;

	public Material reg;

	public virtual void Start()
	{
		if (!scaled)
		{
			scale = 1f;
		}
	}

	public virtual void SetLoc(List<int> vals)
	{
		Vector3 position = transform.position;
		position.x = vals[0];
		transform.position = position;
		position = transform.position;
		position.y = 0;
		transform.position = position;
		position = transform.position;
		position.z = vals[2];
		transform.position = position;
		renderer.enabled = true;
	}

	public virtual void SetHeight(float val)
	{
		float ratio;
		if (val >= 500f)
		{
			if (val >= 1000f)
			{
				if (val >= 2000f)
				{
					ratio = 1f;
				}
				else
				{
					ratio = Mathf.Min(1f, val / 2000f);
				}
			}
			else
			{
				ratio = Mathf.Min(1f, val / 1000f);
			}
		}
		else
		{
			ratio = Mathf.Min(1f, val / 500f);
		}
		// ratio is val over its band limit (500, 1000 or 2000). The flash material shows in the
		// first 0.025 of each 0.1 step, e.g. val 1210 gives 0.605, remainder about 0.005, so it
		// flashes.
		if (ratio % 0.1f <= 0.025f)
		{
			renderer.material = flash;
		}
		else
		{
			renderer.material = reg;
		}
	}

	public virtual void Impact()
	{
		renderer.enabled = false;
	}

	public virtual void Main()
	{
	}
}
