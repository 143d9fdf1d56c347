/*
 * A wall that rewards the first Player-tagged trigger contact. It plays its animation, sends
 * UpSpeed 0.25 and UpScore 200, plays the hit sound, broadcasts CollisionDetected and relays a
 * value at its screen position. Revive makes it hittable again, and Flip mirrors it across x = 0.
 */
using UnityEngine;

[System.Serializable]
public class StoneWall : MonoBehaviour
{
    public bool knockedOver = false;

    public AudioClip hitSound;

    // Use this for initialization
    public virtual void Start()
    {
        Vector3 position = transform.position;
        knockedOver = false;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && knockedOver == false)
        {
            animation.Play();
            knockedOver = true;
            other.SendMessage("UpSpeed", 0.25f);
            other.SendMessage("UpScore", 200);
            AudioSource.PlayClipAtPoint(hitSound, transform.position);
            BroadcastMessage("CollisionDetected", SendMessageOptions.DontRequireReceiver);
            Vector3 screenPos = Camera.mainCamera.WorldToScreenPoint(transform.position);
            Vector4 pts = new Vector4(screenPos.x, screenPos.y, screenPos.z, 3);
            GameObject.FindGameObjectWithTag("points").SendMessage("RelayPoints", pts, SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void Revive()
    {
        // Clearing the flag lets the next Player contact trigger the full reward again.
        knockedOver = false;
    }
    public virtual void Flip()
    {
        // The wall mirrors across x = 0: x 12 becomes -12, and a second Flip restores it.
        float mirroredX = transform.position.x*(-1);
        Vector3 pos = transform.position;
        pos.x = mirroredX;
        transform.position = pos;
    }
}
