/*
 * Sets the steering target's x from touches or the right mouse button in the lower part of the
 * screen. z is kept a quarter of the player's speed ahead of the player. For 0.2 s after Resume, x
 * follows the player's x instead of the input.
 */
using UnityEngine;

public class moveTest : MonoBehaviour {

	public Transform player;
	public double xTarget;
	private Ray ray;
	private RaycastHit hit;

	public bool teleporting;

	public GameObject waypoint;
	public float ratio;

	public int line;

	public bool delay;
	public float delayTime;

	public bool touchin;

	public void Start () {
		ratio = Screen.width / 480.0f;
		player = GameObject.FindGameObjectWithTag("Player").transform;
		xTarget = 0;
		// Integer math truncates the result; for a height of 1001 this gives 300. mousePosition.y
		// counts from the bottom, so only the lowest 30% of the screen steers.
		line = Screen.height * 3/10;
	}

	public void Update () {
		StatsTest stats = player.GetComponent<StatsTest>();

		float input = Input.mousePosition.x;
			
		touchin = false;

		if( delay ){
			delayTime -= Time.deltaTime;
			if( delayTime < 0 )
				delay = false;
			xTarget = player.position.x;
			float aheadZ = player.position.z + stats.speed/4.0f;
			Vector3 delayedPosition = transform.position;
			delayedPosition.z = aheadZ;
			transform.position = delayedPosition;

		}else{
			foreach( Touch touch in Input.touches ) if( touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved ) touchin = true;
			if( Input.GetMouseButton(1) ) touchin = true;

			if( Input.mousePosition.y < line && touchin ){
				float screenWidthHalf = Screen.width * 0.5f;
				float screenWidth = Screen.width * 1.0f;
				// The offset from the centre, as a fraction of the width, is scaled by 240 and
				// clamped to ±100. On a 1000-wide screen, input 750 gives 60; the screen edges
				// would give ±120.
				xTarget =  Mathf.Clamp((input - screenWidthHalf) / screenWidth * 240.0f , -100.0f, 100.0f);
			}
		
			// Without qualifying input, xTarget keeps its last value, so the target stays where it
			// was.
			Vector3 position = transform.position;
			position.x = (float)xTarget;
			transform.position = position;

			float aheadZ = player.position.z + stats.speed/4.0f;
			position = transform.position;
			position.z = aheadZ;
			transform.position = position;
		}

	}

	public void Resume () {
		float playerX = player.position.x;
		Vector3 position = transform.position;
		position.x = playerX;
		transform.position = position;

		delay = true;
		delayTime = 0.2f;
	}

	public void Teleporting () {
		teleporting = true;
	}

	public void StopTeleporting () {
		teleporting = false;
	}
}
