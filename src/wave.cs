using UnityEngine;

/// <summary>
/// Blows particles only when the wind blows against this emitter's direction flag, and stops on
/// StopBlow.
/// </summary>
public class wave : MonoBehaviour {
	
	//keeps track of air force
	public bool direction; //true for rightward
	public bool emitting;
	public bool image;
	public Texture images1;
	public Texture images2;
	
	public void Start() {
		emitting = false;
	}
	
	//set emission rate
	public void Update() {
		// Applied every frame, so emission follows the flag set by the blow calls.
		particleSystem.enableEmission = emitting;
	}
	
	//blowing left
	public void LeftBlow() {
		// A rightward emitter starts on a left blow; a right blow never starts it.
		if (direction) emitting = true;
	}
	
	//blowing right
	public void RightBlow() {
		if (!direction) emitting = true;
	}
	
	//turn it off
	public void StopBlow() {
		emitting =false;
	}
}
