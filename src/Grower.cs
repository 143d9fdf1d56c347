/*
 * On the first trigger contact by a Player-tagged object, relays a value at its screen position
 * and sends the Player UpSpeed 10 and Grow. It then plays the hit sound and broadcasts
 * CollisionDetected to itself and its children.
 */
using UnityEngine;

[System.Serializable]
public class Grower : MonoBehaviour
{
	public AudioClip hitSound;

    public bool knockedOver = false;

	
	public virtual void Start ()
	{	
		Vector3 position = transform.position;
		knockedOver = false;	
	}
	
	public virtual void OnTriggerEnter(Collider other) {
		if (other.tag == "Player" && knockedOver == false) {
            Vector3 screenPos = Camera.mainCamera.WorldToScreenPoint(transform.position);
            Vector4 pts = new Vector4(screenPos.x, screenPos.y, screenPos.z, 3);
            GameObject.FindGameObjectWithTag("points").SendMessage("RelayPoints", pts, SendMessageOptions.DontRequireReceiver);
			knockedOver = true; 
			other.SendMessage("UpSpeed", 10);	
			other.SendMessage("Grow");
			AudioSource.PlayClipAtPoint (hitSound, transform.position);
			BroadcastMessage ("CollisionDetected", SendMessageOptions.DontRequireReceiver);
		}
	}
}
