#pragma warning disable 109

using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Obstacle or pickup. knockedOver makes each hit count only once until Revive.
/// </summary>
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
		bool flag;
		flag = default(bool);
		knockedOver = flag;
	}

	public virtual void Start()
	{
		knockedOver = false;
		storeLevel storeLevel = (storeLevel)GameObject.FindGameObjectWithTag("level").transform.GetComponent(typeof(storeLevel));
		if (storeLevel.soundEffects == 0)
		{
			muted = true;
		}
		if (rotate)
		{
			// Random yaw in whole degrees from -180 to 179, because the int Range excludes its
			// maximum.
			int num = UnityEngine.Random.Range(-180, 180);
			Vector3 eulerAngles = transform.eulerAngles;
			float num2;
			eulerAngles.y = num2 = num;
			Vector3 vector;
			transform.eulerAngles = vector = eulerAngles;
		}
		if (flip)
		{
			// Range(0,2) gives 0 or 1, which maps to a mirror of -1 or 1.
			int num3 = UnityEngine.Random.Range(0, 2) != 0 ? 1 : -1;
			Vector3 localScale = transform.localScale;
			float num4;
			localScale.x = num4 = num3;
			Vector3 vector2;
			transform.localScale = vector2 = localScale;
		}
		parts = true;
	}

	public virtual void Update()
	{
		// Objects with zero speed that the player is inside are checked every frame. offPower
		// knocks them over; otherwise UpSpeed is sent every frame.
		if (inside && !knockedOver)
		{
			GameObject gameObject = GameObject.FindGameObjectWithTag("Player");
			StatsTest statsTest = (StatsTest)gameObject.GetComponent(typeof(StatsTest));
			if (statsTest.offPower)
			{
				knockedOver = true;
				BroadcastMessage("CollisionDetected", true, SendMessageOptions.DontRequireReceiver);
				BroadcastMessage("Deactivate", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				gameObject.SendMessage("UpSpeed", speed);
			}
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// An asteroid hit sets asteroidHit, so later player contact does nothing until Revive. Fly
		// objects are hit only when ast is set.
		if (other.tag == "asteroid")
		{
			if (!fly || ast)
			{
				asteroidHit = true;
				knockedOver = true;
				transform.BroadcastMessage("CollisionDetected", true, SendMessageOptions.DontRequireReceiver);
				if (parts)
				{
					int num = 0;
					Transform[] array = particles;
					int length = array.Length;
					while (num < length)
					{
						array[num].GetComponent<ParticleSystem>().Play();
						num++;
					}
				}
			}
		}
		if (other.tag == "Player" && !knockedOver)
		{
			if (!asteroidHit)
			{
				StatsTest statsTest = (StatsTest)other.GetComponent(typeof(StatsTest));
				// With offPower the player knocks over non-fly objects without any speed or score
				// change.
				if (statsTest.offPower)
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
					// A flying player passes through objects not flagged air.
					if (statsTest.flying && !air)
					{
						return;
					}
					// nooff objects stay live and can be hit again.
					if (!nooff)
					{
						knockedOver = true;
					}
					Camera.mainCamera.WorldToScreenPoint(transform.position);
					if (!muted)
					{
						// Objects tagged riverleft or riverright play no sound.
						if (tag != "riverleft")
						{
							if (tag != "riverright")
							{
								GetComponent<AudioSource>().Play();
							}
						}
					}
					// A speed of 0 switches on the per-frame inside handling in Update.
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
							int num2 = 0;
							Transform[] array2 = particles;
							int length = array2.Length;
							while (num2 < length)
							{
								array2[num2].GetComponent<ParticleSystem>().Play();
								num2++;
							}
						}
						Vector3 vector = Camera.mainCamera.WorldToScreenPoint(transform.position);
						Vector4 vector2 = new Vector4(vector.x, vector.y, vector.z, screenEffect);
						GameObject.FindGameObjectWithTag("points").SendMessage("RelayPoints", vector2, SendMessageOptions.DontRequireReceiver);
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
		// Objects above ground at revive are kept fixed by the height calls.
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
			// Mirrors the position across x = 0 and flips the scale to match.
			float num = transform.position.x * -1;
			Vector3 position = transform.position;
			float num2;
			position.x = num2 = num;
			Vector3 vector;
			transform.position = vector = position;
			num = transform.localScale.x * -1;
			Vector3 localScale = transform.localScale;
			float num3;
			localScale.x = num3 = num;
			Vector3 vector2;
			transform.localScale = vector2 = localScale;
		}
	}

	public virtual void Left()
	{
		// Only a change of side moves the object, so repeated calls do nothing. River tags follow
		// the side.
		if (right)
		{
			right = false;
			if (tag == "riverright")
			{
				tag = "riverleft";
			}
			if (!noflip)
			{
				float num = transform.position.x * -1;
				Vector3 position = transform.position;
				float num2;
				position.x = num2 = num;
				Vector3 vector;
				transform.position = vector = position;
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
				float num = transform.position.x * -1;
				Vector3 position = transform.position;
				float num2;
				position.x = num2 = num;
				Vector3 vector;
				transform.position = vector = position;
			}
		}
	}

	public virtual void Disable()
	{
		// Disable leaves fly pickups active.
		if (!fly)
		{
			knockedOver = true;
		}
	}

	public virtual void StopSuperMan()
	{
		// Drops the parent to ground unless noMove was set at revive.
		if (!noMove)
		{
			float num = 0;
			Vector3 position = transform.parent.position;
			float num2;
			position.y = num2 = num;
			Vector3 vector;
			transform.parent.position = vector = position;
		}
	}

	public virtual void SuperHeight()
	{
		if (!noMove)
		{
			// Only air objects with a positive score lift their parent to a height of 70.
			if (air)
			{
				if (score > 0)
				{
					float num = 70.0f;
					Vector3 position = transform.parent.position;
					float num2;
					position.y = num2 = num;
					Vector3 vector;
					transform.parent.position = vector = position;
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
					float num = 70.0f;
					Vector3 position = transform.parent.position;
					float num2;
					position.y = num2 = num;
					Vector3 vector;
					transform.parent.position = vector = position;
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
