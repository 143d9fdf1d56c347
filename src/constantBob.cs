/*
 * Moves its y toward 10 by lerping from 0 with t = Time.time * 20; Lerp clamps t at 1, so from
 * 0.05 seconds on, y stays at 10.
 */
#pragma warning disable 109

using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class constantBob : MonoBehaviour
{
	public constantBob()
	{
	}

	public virtual void Update()
	{
		Vector3 top = transform.position;
		Vector3 bottom = transform.position;
		top.y = 10;
		bottom.y = 0;
		transform.position = Vector3.Lerp(bottom, top, Time.time * 20);
	}

	public virtual void Main()
	{
	}
}
