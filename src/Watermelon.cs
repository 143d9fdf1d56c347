/*
 * On the first player contact, sends UpSpeed 2.0 and UpBoost 2 to the player, plays the hit sound,
 * notifies its children and relays its screen position to the points object.
 */
using UnityEngine;

[System.Serializable]
public class Watermelon : MonoBehaviour
{	
	public AudioClip hitSound;
	public bool knockedOver = false;
	
	public virtual void Start () {
		Vector3 pos = transform.position;
		knockedOver = false;
	}
	
		
	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player" && !knockedOver) {
			knockedOver = true;
			other.SendMessage("UpSpeed", 2.0f);
			other.SendMessage("UpBoost", 2);
			AudioSource.PlayClipAtPoint(hitSound, transform.position);
			BroadcastMessage("CollisionDetected", SendMessageOptions.DontRequireReceiver);
			
			Vector3 point = Camera.mainCamera.WorldToScreenPoint(transform.position);
			// The w component holds 3 beside the screen x, y and depth, because SendMessage passes
			// only one argument.
			Vector4 pts = new Vector4(point.x, point.y, point.z, 3);
			
			GameObject.FindGameObjectWithTag("points").SendMessage("RelayPoints",pts, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void Main ()
	{
	}

}
