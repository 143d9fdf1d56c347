/*
 * Spins its transform about the local y axis at speed degrees per second, independent of frame
 * rate, and stops between Pause and Resume messages.
 */
#pragma warning disable 109

using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class constantRotate : MonoBehaviour
{
	public bool paused;

	public float speed;

	public constantRotate()
	{
	}

	public virtual void Update()
	{
		if (!paused)
			GetComponent<Transform>().Rotate(0, Time.deltaTime * speed, 0);
	}

	public virtual void Pause()
	{
		paused = true;
	}

	public virtual void Resume()
	{
		paused = false;
	}

	public virtual void Main()
	{
	}
}
