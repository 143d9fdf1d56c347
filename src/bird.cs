/*
 * On the first player contact, plays its animation, sends the player UpSpeed 0.9 and UpScore 500,
 * plays the hit sound and spawns a copy of i scaled to 3. It relays its screen position with 5 in
 * w to the points object, then moves itself to y = -500.
 */
using UnityEngine;

[System.Serializable]
public class bird : MonoBehaviour
{	
	public GameObject i;
	public bool knockedOver = false;
	public AudioClip hitSound;
	
	
	public virtual void Start () {
	
		
	}
	
	
		
	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player" && !knockedOver) {
			animation.Play();
			knockedOver = true;
			other.SendMessage("UpSpeed", 0.9f);
			other.SendMessage("UpScore", 500);
			AudioSource.PlayClipAtPoint(hitSound, transform.position);
			BroadcastMessage("CollisionDetected", SendMessageOptions.DontRequireReceiver);
			
			GameObject clone;
			clone = (GameObject) Instantiate(i, transform.position, Quaternion.identity);
			clone.transform.localScale =new Vector3(3,3,3);
			
			// This screen position is taken before the move below, so the relay uses the spot
			// where the bird was hit.
			Vector3 point = Camera.mainCamera.WorldToScreenPoint(transform.position);
			Vector4 v4 = new Vector4(point.x, point.y, point.z, 5);
			
			GameObject.FindGameObjectWithTag("points").SendMessage("RelayPoints",v4, SendMessageOptions.DontRequireReceiver);
			
			Vector3 pos = transform.position;
			pos.y = -500;
			transform.position = pos;
		}
	}

	public virtual void Main ()
	{
	}
}
