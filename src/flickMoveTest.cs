/*
 * Moves the runner like the older mover, with these additions: steering strength depends on
 * powerups, the side limit narrows in caves, lava is kept behind the runner, distance is reported
 * to DynamicAchievements, and water particles show river contact. moveTarget is rebuilt from the
 * tagged target each frame at the runner's height, clamped to ±sideMax. Start must run first to
 * find the dynAch and target objects.
 */
using UnityEngine;

public class flickMoveTest : MonoBehaviour {

	public Transform target;
	public Vector3 moveTarget;
	public int sidespeed = 100;

	public bool paused;

	public bool teleport;
	public float riverTime;
	public float teleportTime;

	public GameObject riverSound;
	public GameObject teleSounds;

	public int push;
	public float spinningRate;
	public bool heaven;
	public int moveRate;
	public int sideMax;

	public bool revive;

	public DynamicAchievements dyn;
	public Transform leftWater;
	public Transform rightWater;
	public Transform lava;
	public bool cave;
	public bool parts;

	public void Start () {
		dyn = GameObject.FindGameObjectWithTag("dynAch").GetComponent<DynamicAchievements>();
		sideMax = 100;
		target = GameObject.FindGameObjectWithTag("target").transform;
		paused = false;
		parts = true;
	}

	public void Update () {

		// Once revive is set, Update skips all work until something clears the flag.
		if(!paused && !revive ){
			StatsTest stats = GetComponent<StatsTest>();
			moveRate = 12;
			moveTarget = target.position;
			moveTarget.y = transform.position.y;
			moveTarget.x = Mathf.Clamp( moveTarget.x, 0-sideMax, sideMax );

			GameObject skin = GameObject.FindGameObjectWithTag("skin");
			if( skin.animation.IsPlaying("Revive") )
				revive = true;
			else if( stats.speed < 2 || skin.animation["Hurt"].enabled || skin.animation["Death"].enabled ){
				heaven = true;
				// In this slowed state, the runner still drifts toward moveTarget, and speed
				// decays by dividing by 1 + deltaTime each frame; at 60 fps that is about a 1.6%
				// loss per frame.
				transform.position = Vector3.MoveTowards( transform.position, moveTarget, stats.speed * Time.deltaTime );
				dyn.DistanceMoved( stats.speed * Time.deltaTime );
				transform.LookAt(moveTarget);
				stats.speed = stats.speed / ( 1 + 1 * Time.deltaTime );
			}else{
				if( heaven ){
					heaven = false;
					BroadcastMessage ("HeavenOff");
				}
				float distance;
				float forwardZ = transform.position.z + stats.speed * Time.deltaTime;
				dyn.DistanceMoved( stats.speed * Time.deltaTime );

				Vector3 position = transform.position;
				position.z = forwardZ;
				transform.position = position;

				// The lava trails behind by 330 minus twice the camera pitch less 5. A pitch of 20
				// puts it 300 units behind.
				float lavaZ = forwardZ - (330-(Camera.mainCamera.transform.eulerAngles.x - 5)*2);
				Vector3 lavaPosition = lava.transform.position;
				lavaPosition.z = lavaZ;
				lava.transform.position = lavaPosition;

				if( !teleport ){
					if( stats.sliding && !stats.flying ){
						Quaternion rotation = transform.rotation;
						Vector3 euler = rotation.eulerAngles;
						euler.y += spinningRate * Time.deltaTime;
						rotation.eulerAngles = euler;
						transform.rotation = rotation;
						spinningRate -= spinningRate * 0.9f * Time.deltaTime;
						// moveRate is 12 normally, 1 when sliding (4 with shoes), and 1, 4 or 12
						// when flying, for none, wings or superMan.
						moveRate = 1;
						if( stats.shoes )
							moveRate = 4;
					}else if( stats.flying  ){
						moveRate = 1;
						if( stats.wings )
							moveRate = 4;
						if( stats.superMan )
							moveRate = 12;
						transform.LookAt(moveTarget);
					}else{
						transform.LookAt(moveTarget);
					}

					// The first else pairs with the riverTime test and the second with the flying
					// test. On the ground, an expired timer clears push and stops the water
					// particles. Flying clears everything at once.
					if( !stats.flying )
					if( riverTime > 0 ){
						riverTime -= Time.deltaTime;
					}else{
						push = 0;
						if( parts )
						{
							leftWater.particleSystem.Stop();
							rightWater.particleSystem.Stop();
						}
					}else{
						if( parts )	
						{
							leftWater.particleSystem.Stop();
							rightWater.particleSystem.Stop();
						}
						riverTime = 0;
						push = 0;
					}

					// moveRate/12 scales both the gap term and its 10–400 limits. At moveRate 12,
					// a gap of 60 at speed 100 gives 120; at moveRate 4 it gives 40.
					distance = Mathf.Clamp(
						Mathf.Abs( transform.position.x - moveTarget.x ) * (moveRate/12f) *
							stats.speed / 50, 
						10 * (moveRate/12f), 
						400* (moveRate/12f) );

					distance*=Time.deltaTime;

					// Each step moves toward moveTarget, landing exactly on it rather than
					// overshooting. Only the steps that do not land are reported as distance
					// moved.
					if( transform.position.x > moveTarget.x )
						if( transform.position.x - distance > moveTarget.x ){
							dyn.DistanceMoved( distance );
							float leftX = transform.position.x - distance;
							position = transform.position;
							position.x = leftX;
							transform.position = position;
						}else{
							float reachedX = moveTarget.x;
							position = transform.position;
							position.x = reachedX;
							transform.position = position;
						}
					
					if( transform.position.x < moveTarget.x )
						if( transform.position.x + distance < moveTarget.x ){
							dyn.DistanceMoved( distance );
							float rightX = transform.position.x + distance;
							position = transform.position;
							position.x = rightX;
							transform.position = position;
						}else{
							float reachedX = moveTarget.x;
							position = transform.position;
							position.x = reachedX;
							transform.position = position;
						}

					float pushedX = transform.position.x + Mathf.Clamp( push * stats.speed, -200, 200 ) * Time.deltaTime;
					position = transform.position;
					position.x = pushedX;
					transform.position = position;

					// Keeps x inside ±sideMax, which is 100 on open ground and 60 in a cave.
					float clampedX = Mathf.Clamp( transform.position.x, -1 * sideMax, sideMax );
					position = transform.position;
					position.x = clampedX;
					transform.position = position;

				}else{
					skin.transform.LookAt(moveTarget);
					// In the teleport branch, the river timer still counts down, and StopBlow is
					// broadcast every frame once it has run out.
					if( riverTime > 0 ){
						riverTime -= Time.deltaTime;
					}else{
						BroadcastMessage ("StopBlow");
					}
					if( teleportTime >= 0.25f){
						// A jump happens only when the target, clamped to the track as the jump
						// clamps it, differs from where the runner stands.
						if( transform.position.x != Mathf.Clamp( target.position.x, -1 * sideMax, sideMax ) ){
							if( transform.position.x > target.position.x ){
								teleSounds.SendMessage("PlayLeft");
							}else{
								teleSounds.SendMessage("PlayRight");
							}
							BroadcastMessage ("Tele");
							float teleportX = Mathf.Clamp( target.position.x, -1 * sideMax, sideMax );
							position = transform.position;
							position.x = teleportX;
							transform.position = position;
							teleportTime = 0;
						}
					}
					teleportTime += Time.deltaTime;
					GameObject.FindGameObjectWithTag("achieve").SendMessage("TeleportTravel",Time.deltaTime);
				}
			}

		}
	}

	public void Pause () {
		paused = true;
	}

	public void Resume () {
		paused = false;
	}

	/// <summary>
	/// Pauses movement, resets position and rotation, and calls ExitCave so the side limit is back
	/// at 100 for the next run.
	/// </summary>
	public void OutGame () {
		Pause();

		Vector3 position = transform.position;
		position.z = -55075;
		transform.position = position;
		position = transform.position;
		position.x = 0;
		transform.position = position;
		transform.eulerAngles = Vector3.zero;
		
		ExitCave();
	}

	public void Teleporting () {
		teleport = true;
		teleportTime = 0.2f;
	}

	public void StopTeleporting () {
		teleport = false;
	}

	public void OnTriggerStay(Collider other) {
		StatsTest stats = GetComponent<StatsTest>();
		if( other.tag == "riverleft" ){
			// A left river plays the right-hand particles, and a right river plays the left-hand
			// ones. riverTime is refreshed to 0.3 on each stay.
			if( !stats.flying && parts ) rightWater.particleSystem.Play();
			push = -1;
			if( riverTime <= 0 && !stats.flying )
				riverSound.SendMessage("PlayThisSound");
			riverTime = 0.3f;
		}
		if( other.tag == "riverright" ){
			if( !stats.flying && parts ) leftWater.particleSystem.Play();
			push = 1;
			if( riverTime <= 0 && !stats.flying )
				riverSound.SendMessage("PlayThisSound");
			riverTime = 0.3f;
		}
	}

	public void OnTriggerExit(Collider other) {
		if( other.tag == "riverleft" || other.tag == "riverright" ){
			// Leaving the river zeroes the timer, so on the ground push is cleared on the next
			// frame.
			riverTime = 0;
		}
	}

	public void Slide () {
		spinningRate = 1350;
	}

	/// <summary>
	/// Narrows the track to ±60; the new limit takes effect in the next Update.
	/// </summary>
	public void EnterCave () {
		cave = true;
		sideMax = 60;
		
		dyn.Cave();
	}

	public void ExitCave () {
		cave = false;
		sideMax = 100;
	}
}
