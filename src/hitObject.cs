/*
 * Obstacle or pickup that reacts once to the Player or an asteroid, setting knockedOver so later
 * contacts are ignored until Revive. A normal hit sends UpSpeed and UpScore, plays sound and
 * particles, and relays its screen position with screenEffect to the points object. Fly objects
 * send Fly instead, and a Player with offPower knocks ordinary objects over without scoring. Left,
 * Right and Flip mirror it across x = 0, and the SuperMan messages lift its parent to height 70
 * unless Revive set noMove.
 */
#pragma warning disable 109

using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class hitObject : MonoBehaviour
{
	public bool knockedOver;

	public bool muted;

	public int score;

	public double speed;

	public int screenEffect;

	public bool fly;

	public bool noflip;

	public bool right;

	public bool nooff;

	public bool air;

	public bool inside;

	public bool noMove;

	public Transform[] particles;

	public bool rotate;

	public bool flip;

	public bool asteroidHit;

	public bool ast;

	public bool parts;

	public hitObject()
	{
		knockedOver = false;
	}

	public virtual void Start()
	{
		knockedOver = false;
		storeLevel level = (storeLevel)GameObject.FindGameObjectWithTag("level").transform.GetComponent(typeof(storeLevel));
		if (level.soundEffects == 0)
		{
			muted = true;
		}
		if (rotate)
		{
			// Integer Range excludes the maximum, so yaw runs from -180 to 179 degrees.
			int yaw = UnityEngine.Random.Range(-180, 180);
			Vector3 eulerAngles = transform.eulerAngles;
			eulerAngles.y = yaw;
			transform.eulerAngles = eulerAngles;
		}
		if (flip)
		{
			// Range(0, 2) returns 0 or 1, giving a scale x of -1 or 1 and dropping any other x
			// scale magnitude.
			int mirror = UnityEngine.Random.Range(0, 2) != 0 ? 1 : -1;
			Vector3 localScale = transform.localScale;
			localScale.x = mirror;
			transform.localScale = localScale;
		}
		parts = true;
	}

	public virtual void Update()
	{
		// inside is set only when speed is 0, so the else branch re-sends UpSpeed 0 on each frame
		// the Player stays in the trigger; gaining offPower while inside knocks the object over.
		if (inside && !knockedOver)
		{
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			StatsTest stats = (StatsTest)player.GetComponent(typeof(StatsTest));
			if (stats.offPower)
			{
				knockedOver = true;
				BroadcastMessage("CollisionDetected", true, SendMessageOptions.DontRequireReceiver);
				BroadcastMessage("Deactivate", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				player.SendMessage("UpSpeed", speed);
			}
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "asteroid")
		{
			// Fly objects are hit by asteroids only when ast is set.
			if (!fly || ast)
			{
				asteroidHit = true;
				knockedOver = true;
				transform.BroadcastMessage("CollisionDetected", true, SendMessageOptions.DontRequireReceiver);
				if (parts)
				{
					int i = 0;
					Transform[] emitters = particles;
					int length = emitters.Length;
					while (i < length)
					{
						emitters[i].GetComponent<ParticleSystem>().Play();
						i++;
					}
				}
			}
		}
		if (other.tag == "Player" && !knockedOver)
		{
			// An asteroid hit blocks any later Player scoring until Revive clears asteroidHit.
			if (!asteroidHit)
			{
				StatsTest stats = (StatsTest)other.GetComponent(typeof(StatsTest));
				if (stats.offPower)
				{
					if (fly)
					{
						return;
					}
					knockedOver = true;
					BroadcastMessage("CollisionDetected", true, SendMessageOptions.DontRequireReceiver);
					BroadcastMessage("Deactivate", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					// A flying Player passes through unless this object has air set.
					if (stats.flying && !air)
					{
						return;
					}
					// With nooff set, knockedOver stays false, so the object can be triggered
					// again.
					if (!nooff)
					{
						knockedOver = true;
					}
					Camera.mainCamera.WorldToScreenPoint(transform.position);
					if (!muted)
					{
						// Objects tagged riverleft or riverright stay silent.
						if (tag != "riverleft")
						{
							if (tag != "riverright")
							{
								GetComponent<AudioSource>().Play();
							}
						}
					}
					if (speed == 0)
					{
						inside = true;
					}
					other.SendMessage("UpSpeed", speed);
					other.SendMessage("UpScore", score);
					if (fly)
					{
						other.SendMessage("Fly");
					}
					else
					{
						other.SendMessage("CollisionDetected", SendMessageOptions.DontRequireReceiver);
						BroadcastMessage("CollisionDetected", true, SendMessageOptions.DontRequireReceiver);
						if (parts)
						{
							int i = 0;
							Transform[] emitters = particles;
							int length = emitters.Length;
							while (i < length)
							{
								emitters[i].GetComponent<ParticleSystem>().Play();
								i++;
							}
						}
						Vector3 screenPos = Camera.mainCamera.WorldToScreenPoint(transform.position);
						// The w component carries screenEffect to the points receiver.
						Vector4 pts = new Vector4(screenPos.x, screenPos.y, screenPos.z, screenEffect);
						GameObject.FindGameObjectWithTag("points").SendMessage("RelayPoints", pts, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
	}

	public virtual void OnTriggerExit()
	{
		inside = false;
	}

	public virtual void Mute()
	{
		muted = true;
	}

	public virtual void UnMute()
	{
		muted = false;
	}

	public virtual void Revive()
	{
		knockedOver = false;
		// Objects above y 0 at the time of Revive are excluded from the SuperMan height changes.
		if (transform.position.y > 0)
		{
			noMove = true;
		}
		else
		{
			noMove = false;
		}
		asteroidHit = false;
	}

	public virtual void Flip()
	{
		if (!noflip)
		{
			float mirrored = transform.position.x * -1;
			Vector3 position = transform.position;
			position.x = mirrored;
			transform.position = position;
			mirrored = transform.localScale.x * -1;
			Vector3 localScale = transform.localScale;
			localScale.x = mirrored;
			transform.localScale = localScale;
		}
	}

	public virtual void Left()
	{
		// right tracks the current side, so repeated Left or Right calls mirror the position only
		// once.
		if (right)
		{
			right = false;
			if (tag == "riverright")
			{
				tag = "riverleft";
			}
			if (!noflip)
			{
				float mirroredX = transform.position.x * -1;
				Vector3 position = transform.position;
				position.x = mirroredX;
				transform.position = position;
			}
		}
	}

	public virtual void Right()
	{
		if (!right)
		{
			right = true;
			if (tag == "riverleft")
			{
				tag = "riverright";
			}
			if (!noflip)
			{
				float mirroredX = transform.position.x * -1;
				Vector3 position = transform.position;
				position.x = mirroredX;
				transform.position = position;
			}
		}
	}

	public virtual void Disable()
	{
		// Makes every object except fly objects inert until Revive.
		if (!fly)
		{
			knockedOver = true;
		}
	}

	public virtual void StopSuperMan()
	{
		if (!noMove)
		{
			Vector3 position = transform.parent.position;
			position.y = 0;
			transform.parent.position = position;
		}
	}

	public virtual void SuperHeight()
	{
		if (!noMove)
		{
			if (air)
			{
				// Only air objects with a positive score are lifted.
				if (score > 0)
				{
					Vector3 position = transform.parent.position;
					position.y = 70.0f;
					transform.parent.position = position;
				}
			}
		}
	}

	public virtual void SuperMan()
	{
		if (!noMove)
		{
			if (air)
			{
				if (score > 0)
				{
					Vector3 position = transform.parent.position;
					position.y = 70.0f;
					transform.parent.position = position;
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
