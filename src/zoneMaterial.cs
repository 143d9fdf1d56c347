/*
 * Swaps this object's renderer material for the zoneMat entry at the given index.
 */
using UnityEngine;

public class ZoneMaterial : MonoBehaviour {
	
	public Material [] zoneMat;
	
	public void Start() {
		
	}
	
	//set the material
	public void SetZone(int index) {
		renderer.material = zoneMat[index];
	}
}
