/*
 * Gives a one-time reward for the first trigger contact by the Player-tagged object. It relays a
 * value of 1 at its screen position, plays its animation, sends UpSpeed 0.85 and UpScore 100, and
 * broadcasts CollisionDetected. The hit sound is skipped while muted.
 */
using UnityEngine;

[System.Serializable]
public class Haystack : MonoBehaviour
{
	public bool knockedOver;
	
	public AudioClip hitSound;
    public bool muted;
	
	// Use this for initialization
	public virtual void Start ()
	{
		knockedOver = false;
        // A level-tagged object carrying storeLevel must exist when Start runs. A soundEffects
        // value of 0 mutes the haystack from the start, and Mute and UnMute can change that later.
        storeLevel level = (storeLevel)(GameObject.FindGameObjectWithTag("level").transform.GetComponent(typeof(storeLevel)));
        if (level.soundEffects == 0)
        {
            muted = true;
        }
	}
	
	public virtual void OnTriggerEnter(Collider other) {
        if (other.tag == "Player" && knockedOver == false)
        {

            Vector3 screenPos = Camera.mainCamera.WorldToScreenPoint(transform.position);
            Vector4 pts = new Vector4(screenPos.x, screenPos.y, screenPos.z, 1);
            GameObject.FindGameObjectWithTag("points").SendMessage("RelayPoints", pts, SendMessageOptions.DontRequireReceiver);
            animation.Play();
            // knockedOver is reset only in Start, so each haystack rewards the Player once.
            knockedOver = true;
            other.SendMessage("UpSpeed", 0.85f);
            other.SendMessage("UpScore", 100);
            if (!muted)
            {
                AudioSource.PlayClipAtPoint(hitSound, transform.position);
            }
            BroadcastMessage("CollisionDetected", SendMessageOptions.DontRequireReceiver);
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
}
