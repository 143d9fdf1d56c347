/*
 * Loads the Endless scene on the second Update, skipping the first frame.
 */
using UnityEngine;

public class Splash : MonoBehaviour {

	public bool first;
	
	public void Start() {
		
	}

	public void Update() {
		if (!first) first = true;
		else Application.LoadLevel("Endless");
	}
}
