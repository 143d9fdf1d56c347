/*
 * Trigger obstacle that, on the first player contact since it was last reset, sends SlidingStart
 * to the player and plays its sound unless muted or the player is flying. Left and Right mirror
 * its x position across zero and track the side in right, so a repeated call for the same side
 * does nothing. Flip mirrors the position without changing that flag. Revive re-arms the trigger.
 */
using UnityEngine;

[System.Serializable]
public class MudSlide : MonoBehaviour
{	
	public bool knockedOver = false;
	public bool right = true;
	public bool muted;
	
	
	public virtual void Start () {
		knockedOver = false;
		Vector3 pos = transform.position;
		// Start always puts the slide at a height of -3.5, whatever y it was placed at in the
		// scene.
		pos.y = -3.5f;
		transform.position = pos;
	}
	

		
	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player" && !knockedOver) 
        {
			// Assumes the player carries StatsTest; without it stats is null and the next line
			// throws.
			StatsTest stats = (StatsTest) other.GetComponent(typeof(StatsTest));
			if(!muted && !stats.flying)
				audio.Play();
				
			// This is set before the message is sent, so the slide fires only once until Revive
			// clears it.
			knockedOver = true;
			
			other.SendMessage("SlidingStart", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void Revive ()
	{
		knockedOver = false;
	}
	
	public virtual void Flip ()
	{
		float newX = transform.position.x * -1;
		Vector3 pos = transform.position;
		pos.x = newX;
		transform.position = pos;
	}
	
	public virtual void Left ()
	{
		if(!right)
		{
			right = true;
			float newX = transform.position.x * -1;
			Vector3 pos = transform.position;
			pos.x = newX;
			transform.position = pos;
		}
	}
	
	public virtual void Right ()
	{
		if(right)
		{
			right = false;
			float newX = transform.position.x * -1;
			Vector3 pos = transform.position;
			pos.x = newX;
			transform.position = pos;
		}
	}
	
	public virtual void SuperHeight ()
	{
	}
	
	public virtual void Mute ()
	{
		muted = true;
	}
	
	public virtual void UnMute ()
	{
		muted = false;
	}
	
	public virtual void Main ()
	{
	}

}
