/*
 * Each frame, sets this steering target's x from where the waypoint GUI texture sits on screen,
 * and sets its z to stats.speed units ahead of the player.
 */
using UnityEngine;

public class move : MonoBehaviour {

	public Transform player;
	public double xTarget;
	private Ray ray;
	private RaycastHit hit;

	public bool teleporting;

	public GameObject waypoint;
	public float ratio;

	public void Start () {
		ratio = Screen.width / 480f;
		player = GameObject.FindGameObjectWithTag("Player").transform;
		xTarget = 0;
	}

	public void Update () {
		// ratio compares the screen width with a 480-pixel reference. On a 960-wide screen, ratio
		// is 2, so a waypoint centred 220 pixels right of centre gives x = 220 / 4.4 = 50.
		xTarget = ( waypoint.guiTexture.pixelInset.width / 2 + waypoint.guiTexture.pixelInset.x - Screen.width / 2f ) / ( 2.2f * ratio );

		Stats stats = player.GetComponent<Stats>();
		Vector3 position = transform.position;
		position.x = (float)xTarget;
		transform.position = position;
		float aheadZ = player.position.z + stats.speed;
		position = transform.position;
		position.z = aheadZ;
		transform.position = position;
	}

	public void Teleporting () {
		teleporting = true;
	}

	public void StopTeleporting () {
		teleporting = false;
	}
}
