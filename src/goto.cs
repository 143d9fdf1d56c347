/*
 * Moves this object toward a target picked by tapping or by holding the secondary mouse button,
 * and faces it each frame. While input is held, a ray from the mouse position that hits a "target"
 * at a different depth becomes the new target. Movement happens only while nothing is held, at 4
 * units per second.
 */
using System;
using Boo.Lang;
using UnityEngine;


[Serializable]
public class @goto : MonoBehaviour
{
	public float chargeLevel;
	public double xTarget;
	public Transform target;
	public bool touched;
	public bool arrived;
	private Ray ray;
	private RaycastHit hit;

	public virtual void Start()
	{
		this.touched = false;
	}

	public virtual void Update()
	{
		Vector3 mousePos = Input.mousePosition;
		this.ray = Camera.main.ScreenPointToRay(mousePos);
		this.xTarget = this.transform.position.x;
		if (Input.touches.Length > 0 || Input.GetMouseButton(1))
		{
			if ((Physics.Raycast(this.ray.origin, this.ray.direction * 500F, out hit) && (hit.transform.tag == "target")))
			{
				if ((target.position.z != hit.transform.position.z))
				{
					GameObject.FindGameObjectWithTag("start").SendMessage("Disappear");
					this.target = hit.transform;
					this.touched = false;
					this.arrived = false;
				}
			}
			this.touched = true;
		}
		else
		{
			this.touched = false;
		}
		if (!this.touched)
		{
			this.transform.position = Vector3.MoveTowards(this.transform.position, this.target.position, (4 * Time.deltaTime));
			// Arrival is judged by z alone. arrived stops LoadLevel from repeating until a new
			// target is picked.
			if ((this.target.position.z == this.transform.position.z) && !this.arrived)
			{
				target.SendMessage("LoadLevel");
				this.touched = true;
				this.arrived = true;
			}
		}
		this.transform.LookAt(this.target);
	}

	public virtual void Main()
	{
	}
}
