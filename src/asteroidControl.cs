/*
 * Spawns an asteroid as its child, then Assign and Pause it, and puts the shadow under the
 * asteroid. Each Update sizes the shadow from the asteroid's height. InGame drops this object at a
 * random spot and starts the asteroid from a height tied to that spot.
 */
using UnityEngine;

public class asteroidControl : MonoBehaviour {
	public double scale;
	public Transform aster;
	public float height;
	public GameObject roid;
	public Transform shadow;
	public GameObject shad;

	public void Start () {
		aster = ((GameObject)Instantiate(roid, new Vector3(0, 0, 0), Quaternion.identity)).transform;
		aster.parent = transform;
		aster.SendMessage("Assign");
		aster.SendMessage("Pause");
		
		shadow = ((GameObject)Instantiate(shad, new Vector3(0, 0, 0), Quaternion.identity)).transform;
		shadow.parent = aster;
		transform.position = transform.position = new Vector3(transform.position.x, transform.position.y, -6000);
	}

	public void Update () {
		// Example: height 300 and asteroid y 450 give 4*300/1350, about 0.89. At or below y =
		// height/3 the scale caps at 4.
		scale = 4 * Mathf.Min(height/(3*aster.transform.position.y),1);
		shadow.SendMessage("Scale", (float)scale);
	}
	
	public void Impact(){
			
	}

	public void Revive(){
		scale = 10;
		transform.position = transform.position = new Vector3(transform.position.x, transform.position.y, -6000);
	}
	
	public void Revive(long dist){
		scale = 10;
		transform.position = transform.position = new Vector3(transform.position.x, transform.position.y, dist);
		print("at " + dist);
	}

	public void InGame(){
		float dist = Random.Range(0f, 500f);
		transform.position = transform.position = new Vector3(transform.position.x, transform.position.y, dist);
		float xCoord = Random.Range(-80f, 80f);
		transform.position = new Vector3(xCoord, transform.position.y, transform.position.z);
		// The broadcast reaches the asteroid's Explosive. A dist of 120.4 rounds up to a start
		// height of 421.
		BroadcastMessage("Explosive", Mathf.CeilToInt(dist + 300));
	}
}
