/*
 * Gem pickup that reacts to its first Player trigger: it raises the gem count and score, plays a
 * pitched chime and reports its screen position to the object tagged points. Revive re-arms it,
 * and it starts muted when storeLevel.soundEffects is 0.
 */
#pragma warning disable 109

using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class gems : MonoBehaviour
{
	public bool knockedOver;

	public bool muted;

	public gems()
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
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" && !knockedOver)
		{
			Stats stats = (Stats)other.GetComponent(typeof(Stats));
			knockedOver = true;
			other.SendMessage("UpGemCount", 1);
			Camera.mainCamera.WorldToScreenPoint(transform.position);
			// Pitch climbs with the Player's gemAmount in steps of 0.1 and wraps every ten gems:
			// gemAmount 13 gives 1 + 3/10 = 1.3.
			GetComponent<AudioSource>().pitch = 1.0f + ((Stats)other.GetComponent(typeof(Stats))).gemAmount % 10.0f / 10.0f;
			if (!muted)
			{
				GetComponent<AudioSource>().Play();
			}
			other.SendMessage("UpScore", 10);
			other.SendMessage("CollisionDetected", SendMessageOptions.DontRequireReceiver);
			BroadcastMessage("CollisionDetected", SendMessageOptions.DontRequireReceiver);
			Vector3 screenPos = Camera.mainCamera.WorldToScreenPoint(transform.position);
			// The w component is 0 here; hitObject sends its screenEffect in that slot.
			Vector4 pts = new Vector4(screenPos.x, screenPos.y, screenPos.z, 0);
			GameObject.FindGameObjectWithTag("points").SendMessage("RelayPoints", pts, SendMessageOptions.DontRequireReceiver);
		}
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
	}

	public virtual void Main()
	{
	}
}
