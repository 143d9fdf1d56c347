/*
 * Moves itself under the pause-tagged object at start, and KillLoader destroys it.
 */
using UnityEngine;

public class KillWhenLoad : MonoBehaviour {

	public void Start(){
		transform.parent = GameObject.FindGameObjectWithTag("pause").transform;
	}

	public void KillLoader(){
		Destroy(gameObject);
	}
}
