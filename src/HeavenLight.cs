/*
 * Shows or hides this object's renderer through HeavenOn and HeavenOff.
 */
using UnityEngine;

public class HeavenLight : MonoBehaviour {
	
	public void HeavenOn(){
		renderer.enabled = true;
	}
	
	public void HeavenOff(){
		renderer.enabled = false;
	}
}
