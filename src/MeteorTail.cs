/*
 * Positions a meteor's tail. SetLoc moves it to the full x, y, z from vals with a random yaw, and
 * SetHeight later changes only its y.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class MeteorTail : MonoBehaviour
{
	public virtual void SetLoc(List<int> vals)
	{
		Vector3 position = transform.position;
		position.x = vals[0];
		transform.position = position;
		position = transform.position;
		position.y = vals[1];
		transform.position = position;
		position = transform.position;
		position.z = vals[2];
		transform.position = position;
		Vector3 angles = transform.eulerAngles;
		// The int overload of Random.Range excludes the max, so the yaw runs from -180 to 179.
		angles.y = UnityEngine.Random.Range(-180, 180);
		transform.eulerAngles = angles;
	}

	public virtual void SetHeight(float val)
	{
		Vector3 position = transform.position;
		position.y = val;
		transform.position = position;
	}

	public virtual void Main()
	{
	}
}
