/*
 * Turns the object to face the tagged target only while it is more than 40 units away. Pause and
 * Resume stop or restart both this turning and the attached animation.
 */
using UnityEngine;

public class rotate : MonoBehaviour {

	public Transform target;
	public bool paused;

	public void Start () {
		target = GameObject.FindGameObjectWithTag("target").transform;
	}

	public void Update () {
		if(!paused)
			if(Vector3.Magnitude(transform.position - target.position) > 40)
				transform.LookAt(target.position);
	}

	public void Pause () {
		paused = true;
		animation.Stop();
	}

	public void Resume () {
		paused = false;
		animation.Play();
	}
}
