/*
 * Starts and stops this object's AudioSource as the player enters or leaves a cave.
 */
using UnityEngine;

public class CaveAmbient : MonoBehaviour {

	public void EnterCave () {
		audio.Play();
	}

	public void ExitCave () {
		audio.Stop();
	}
}
