/*
 * Remove broadcasts Enable under the pause object, then destroys the skin object and itself.
 */
using UnityEngine;

public class closeShop : MonoBehaviour {

	public void Remove(){
		GameObject.FindGameObjectWithTag("pause").BroadcastMessage("Enable");
		Destroy (GameObject.FindGameObjectWithTag("skin"));
		Destroy(gameObject);
	}
}
