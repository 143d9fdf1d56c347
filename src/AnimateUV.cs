/*
 * Scrolls the renderer's main texture offset on two axes based on Time.time, and freezes while
 * paused. Deactivate swaps to changeTexture unless river is set; Enable and Revive restore
 * origTexture and resume.
 */
#pragma warning disable 109

using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class AnimateUV : MonoBehaviour
{
	public double index;

	public double index2;

	public double speed;

	public double speedDown;

	public bool paused;

	public bool river;

	public float left;

	public Texture changeTexture;

	public Texture origTexture;

	public AnimateUV()
	{
		left = -1;
	}

	public virtual void Update()
	{
		if (!paused)
		{
			// Both offsets are sawtooth waves from -1 to 1 with period 2/speed. With speed 0.5 the
			// period is 4 seconds, and at Time.time 1 the x offset is (1*0.5-1)*left = 0.5 for
			// left -1. Because the value is read from Time.time, resuming jumps to the current
			// phase instead of continuing from where it stopped.
			index2 = (Time.time % (2 / speedDown)) * speedDown - 1;
			index = ((Time.time % (2 / speed)) * speed - 1) * left;
			GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2((float)index, (float)index2));
		}
	}

	public virtual void Pause()
	{
		paused = true;
	}

	public virtual void Resume()
	{
		paused = false;
	}

	public virtual void Deactivate()
	{
		if (!river)
		{
			Pause();
			GetComponent<Renderer>().material.mainTexture = changeTexture;
		}
	}

	public virtual void Enable()
	{
		Resume();
		GetComponent<Renderer>().material.mainTexture = origTexture;
	}

	public virtual void Revive()
	{
		Enable();
	}

	public virtual void Left()
	{
		left = -1.0f;
	}

	public virtual void Right()
	{
		left = 1.0f;
	}

	public virtual void Main()
	{
	}
}
