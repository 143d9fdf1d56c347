/*
 * Glides this object toward the selected transform at one unit per second. Selecting the same
 * target again after reaching it prints loadLevel instead of retargeting.
 */
using UnityEngine;

public class mapmove : MonoBehaviour {

	public Transform target;

	public void Start () {
		target = transform;
	}

	public void Update () {
		
		transform.position = Vector3.MoveTowards( transform.position, target.position, 1 * Time.deltaTime );
	}

	public void SelectTarget ( Transform targ )
	{
		if( target == targ && transform.position == target.position )
			print("loadLevel");
		else
			target = targ;
	}
}
