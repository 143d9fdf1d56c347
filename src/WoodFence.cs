/*
 * On the first player contact, plays the fence animation, sends the player UpSpeed 0.75 and
 * UpScore 150, plays the hit sound, notifies its children and relays its screen position to the
 * points object.
 */
using UnityEngine;

[System.Serializable]
public class WoodFence : MonoBehaviour
{	
	public bool knockedOver = false;
	public AudioClip hitSound;
	
	public virtual void Start () {
		knockedOver = false;
	}
	

		
	public virtual void OnTriggerEnter (Collider other)
	{
		// knock the fence over when the player hits it
		if (other.tag == "Player" && !knockedOver) {
			animation.Play();
			// Only Start clears this flag, so the fence reacts to the player once in its lifetime.
			knockedOver = true;
			other.SendMessage("UpSpeed", 0.75f);
			other.SendMessage("UpScore", 150);
			AudioSource.PlayClipAtPoint(hitSound, transform.position);
			BroadcastMessage("CollisionDetected", SendMessageOptions.DontRequireReceiver);
			
			Vector3 point = Camera.mainCamera.WorldToScreenPoint(transform.position);
			Vector4 pts = new Vector4(point.x, point.y, point.z, 2);
			
			GameObject.FindGameObjectWithTag("points").SendMessage("RelayPoints",pts, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void Main ()
	{
	}

}
