/*
 * On the first player contact since its last Revive, picks one of two outcomes at random: teleport
 * the player or make it fly. It tells the player, this object's children and the pause object
 * which outcome happened, and plays the hit sound.
 */
using UnityEngine;

[System.Serializable]
public class Teleporter : MonoBehaviour
{	
	public AudioClip hitSound;
	public bool knockedOver = false;

	public virtual void Start () {
		Vector3 pos = transform.position;
		knockedOver = false;
	}
	
		
	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player" && !knockedOver)
        {
			// Random.Range with int arguments excludes the upper bound, so it returns 1 to 9. A
			// roll of 6, 7, 8 or 9 teleports, a 4 in 9 chance; lower rolls fly.
			if (Random.Range(1, 10) >= 6)
            {
                print("teleport");
				knockedOver = true;
				other.SendMessage("Teleport");
				AudioSource.PlayClipAtPoint(hitSound, Vector3.zero);
				BroadcastMessage("CollisionDetected", SendMessageOptions.DontRequireReceiver);
                GameObject.FindGameObjectWithTag("pause").SendMessage("TelSplash");
                Vector3 point = Camera.mainCamera.WorldToScreenPoint(transform.position);
                Vector4 pts = new Vector4(point.x, point.y, point.z, 3);
			}
            else
            {
                print("Fly");
                knockedOver = true;
                other.SendMessage("Super");
                BroadcastMessage("CollisionDetected", SendMessageOptions.DontRequireReceiver);
                GameObject.FindGameObjectWithTag("pause").SendMessage("fliSplash");
                AudioSource.PlayClipAtPoint(hitSound,transform.position);
            }
		}
	}
	
	public virtual void Revive ()
	{
		knockedOver = false;
	}

	public virtual void Main ()
	{
	}

}
