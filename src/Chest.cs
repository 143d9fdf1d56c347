/*
 * Reacts to the first trigger contact by an object tagged Player. It sends that object UpSpeed 0.4
 * and UpScore 200 and plays the hit sound at the chest. It broadcasts CollisionDetected to itself
 * and its children, then asks the points-tagged object to relay a value at the chest's screen
 * position.
 */
using UnityEngine;

[System.Serializable]
public class Chest : MonoBehaviour
{
	public bool knockedOver = false;
	
	public AudioClip hitSound;

	
	// Use this for initialization
	public virtual void Start ()
	{	
		Vector3 position = transform.position;
		knockedOver = false;	
	}
	
	public virtual void OnTriggerEnter(Collider other) {
		// knockedOver is cleared only in Start, so each chest rewards the Player once.
		if (other.tag == "Player" && knockedOver == false) {
			knockedOver = true; 
            other.SendMessage("UpSpeed", 0.4f);
            other.SendMessage("UpScore", 200);
			AudioSource.PlayClipAtPoint (hitSound, transform.position);
			BroadcastMessage ("CollisionDetected", SendMessageOptions.DontRequireReceiver);
            Vector3 screenPos = Camera.mainCamera.WorldToScreenPoint(transform.position);
            // SendMessage carries one argument, so the screen x, y and depth are packed with the
            // value 3 into a single Vector4.
            Vector4 pts = new Vector4(screenPos.x, screenPos.y, screenPos.z, 3);
            GameObject.FindGameObjectWithTag("points").SendMessage("RelayPoints", pts, SendMessageOptions.DontRequireReceiver);
		}
	}
}
