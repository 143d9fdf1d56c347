/*
 * On start, creates the hud prefab at the origin and makes it a child of this object, printing
 * markers before and after.
 */
using UnityEngine;

public class MakeHud : MonoBehaviour
{
	public GameObject hud;
	
	public void Start(){
		print("hudspawnstart");
		GameObject holder = (GameObject)Instantiate(hud, Vector3.zero, Quaternion.identity);
		holder.transform.parent = transform;
		print("hudspawnend");
	}
	
}
