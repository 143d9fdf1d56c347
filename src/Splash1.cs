/*
 * Loads the splash2 scene on the second Update, skipping the first frame.
 */
using UnityEngine;

public class Splash1 : MonoBehaviour {

	public bool first;
	
	public void Start() {
		
	}

	public void Update() {
		if (!first) first = true;
		else Application.LoadLevel("splash2");
	}
}
