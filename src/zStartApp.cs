/*
 * Logs a warning at start, then loads the Splashtest scene on the second Update.
 */
using UnityEngine;

public class zStartApp : MonoBehaviour {

	public bool first;
	
	public void Start() {
		Debug.LogWarning("SplashStart");
	}

	public void Update() {
		if (!first) first = true;
		else Application.LoadLevel("Splashtest");	
	}
}
