/*
 * Jitters the object's uniform scale by up to 0.01 per frame within 1.2 to 4, and sets its local z
 * to a random value in −1..1 each frame.
 */
using UnityEngine;

public class pulse : MonoBehaviour {

	public void Start () {
	}

	public void Update () {
		float newScale = Random.Range( -0.01f, 0.01f );
		float newRot = Random.Range( -40f, 40f );
		float newSimm = Random.Range( -1f, 1f );

		newScale = Mathf.Clamp( transform.localScale.x + newScale, 1.2f, 4 );

		transform.localScale = new Vector3( newScale, newScale, newScale );
		Vector3 localPosition = transform.localPosition;
		localPosition.z = newSimm;
		transform.localPosition = localPosition;
	}
}
