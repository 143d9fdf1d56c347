/*
 * Shows a meteor's landing mark. SetLoc places it hidden on the ground with a random yaw, Impact
 * reveals it, and OutGame hides it again. When danger is set, the sibling hitObject is knocked
 * over on placement and revived on impact. Particle systems are stopped or played only while parts
 * is true.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class MeteorImpact : MonoBehaviour
{
	public hitObject hit;

	public bool danger;

	public Transform[] particles;

	public ZoneMaterial zone;

	public bool parts;

	public virtual void Start()
	{
		// Start caches the hitObject and clears parts, so the particles stay untouched until parts
		// is set again.
		hit = (hitObject)GetComponent(typeof(hitObject));
		parts = false;
	}

	public virtual void SetLoc(List<int> vals)
	{
		Vector3 position = transform.position;
		// vals holds x, y and z; y is ignored so the mark always sits at height 0.
		position.x = vals[0];
		transform.position = position;
		position = transform.position;
		position.y = 0;
		transform.position = position;
		position = transform.position;
		position.z = vals[2];
		transform.position = position;
		renderer.enabled = false;
		if (danger)
		{
			hit.knockedOver = true;
		}
		if (particles.Length != 0 && parts)
		{
			int i = 0;
			Transform[] objs = particles;
			for (int length = objs.Length; i < length; i++)
			{
				objs[i].particleSystem.Stop();
			}
		}
		Vector3 angles = transform.eulerAngles;
		angles.y = UnityEngine.Random.Range(-180, 180);
		transform.eulerAngles = angles;
	}

	public virtual void Impact()
	{
		renderer.enabled = true;
		if (danger)
		{
			hit.Revive();
		}
		if (particles.Length != 0 && parts)
		{
			int i = 0;
			Transform[] objs = particles;
			for (int length = objs.Length; i < length; i++)
			{
				objs[i].particleSystem.Play();
			}
		}
	}

	public virtual void SetZone(int zoneNum)
	{
		zone.SetZone(zoneNum);
	}

	public virtual void OutGame()
	{
		renderer.enabled = false;
		if (parts)
		{
			int i = 0;
			Transform[] objs = particles;
			for (int length = objs.Length; i < length; i++)
			{
				objs[i].particleSystem.Stop();
			}
		}
	}

	public virtual void Main()
	{
	}
}
