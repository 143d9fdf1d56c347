/*
 * Moves the runner each frame. It advances along z by stats.speed, steers x toward moveTarget,
 * adds the river push and clamps x to ±60; while teleport is set, it instead jumps x straight to
 * the tagged target. Triggers and message methods only set the shared fields that Update reads, so
 * their effect shows on the next frame. Start must run before Update, because Start is where the
 * object tagged target is found.
 */
using UnityEngine;

public class flickMove : MonoBehaviour {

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

	public void Start () {
		print("flickStart");
		target = GameObject.FindGameObjectWithTag("target").transform;
		paused = false;
		print("flickEnd");

	}

	public void Update () {
		if(!paused){
			Stats stats = GetComponent<Stats>();
			GameObject skin = GameObject.FindGameObjectWithTag("skin");
			// While speed is under 2, or the hit or getup animation plays, the runner does not
			// move. heaven records that state so that HeavenOff is broadcast once, on the first
			// frame of movement after it.
			if( stats.speed < 2 || skin.animation["Hit"].enabled || skin.animation["DieGetup"].enabled ){
				heaven = true;
			}else{
				if( heaven ){
					heaven = false;
					BroadcastMessage ("HeavenOff");
				}
				float distance;
				float forwardZ = transform.position.z + stats.speed * Time.deltaTime;
				Vector3 position = transform.position;
				position.z = forwardZ;
				transform.position = position;
				if( !teleport ){
					// The spin decays by 0.9 × deltaTime of itself each frame; at 60 fps, 1350
					// drops by 1.5% per frame. Within 100 units, MoveTowards with a negative step
					// pushes moveTarget away from the runner.
					if( stats.sliding && ( !stats.flying || (!stats.wings && !stats.superMan) ) ){
						Quaternion rotation = skin.transform.rotation;
						Vector3 euler = rotation.eulerAngles;
						euler.y += spinningRate * Time.deltaTime;
						rotation.eulerAngles = euler;
						skin.transform.rotation = rotation;
						spinningRate -= spinningRate * 0.9f * Time.deltaTime;

						if( Vector3.Distance( moveTarget, transform.position) < 100 ){
							moveTarget = Vector3.MoveTowards( moveTarget, transform.position, -stats.speed );
							// Targets beyond ±60 are snapped to ±95. The final clamp to ±60 then
							// just holds the runner against that edge.
							if( moveTarget.x < -60 )
								moveTarget.x = -95;
							if( moveTarget.x > 60 )
								moveTarget.x = 95;
						}
					}else if( !stats.wings && !stats.superMan && stats.flying  ){
						skin.transform.LookAt(target.position);
						if( Vector3.Distance( moveTarget, transform.position ) < 100 ){
							moveTarget = Vector3.MoveTowards( moveTarget, transform.position, -stats.speed );
							if( moveTarget.x < -60 )
								moveTarget.x = -95;
							if( moveTarget.x > 60 )
								moveTarget.x = 95;
						}

					}else{
						skin.transform.LookAt(target.position);

						moveTarget = target.position;
						if( moveTarget.x < -60 )
							moveTarget.x = -95;
						if( moveTarget.x > 60 )
							moveTarget.x = 95;
					}

					// The first else belongs to the riverTime test and the second to the flying
					// test. On the ground, push lasts until riverTime runs out, and a snorkel
					// cancels it at once. Flying clears both.
					if( !stats.flying )
					if( riverTime > 0 ){
						riverTime -= Time.deltaTime;
						if( stats.snorkel ){
							push = 0;
							riverTime = 0;
						}
					}else{
						push = 0;
					}else{
						riverTime = 0;
						push = 0;
					}

					// Lateral speed is the gap times speed/50, clamped to 100–400 units per
					// second. A gap of 50 at speed 100 gives 100; a gap of 100 at speed 150 gives
					// 300.
					distance = Mathf.Clamp(
	                    Mathf.Abs( transform.position.x - moveTarget.x ) 
	                        * stats.speed 
	                        / 50, 
						100, 
						400);

					// Each step moves toward moveTarget; if the step would pass it, x lands
					// exactly on it.
					if( transform.position.x > moveTarget.x )
						if( transform.position.x - distance * Time.deltaTime > moveTarget.x ){
							float leftX = transform.position.x - distance * Time.deltaTime;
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
						if( transform.position.x + distance * Time.deltaTime < moveTarget.x ){
							float rightX = transform.position.x + distance * Time.deltaTime;
							position = transform.position;
							position.x = rightX;
							transform.position = position;
						}else{
							float reachedX = moveTarget.x;
							position = transform.position;
							position.x = reachedX;
							transform.position = position;
						}

					// The river adds up to 200 units per second sideways, with the sign from push.
					float pushedX = transform.position.x + Mathf.Clamp( push * stats.speed, -200, 200 ) * Time.deltaTime;
					position = transform.position;
					position.x = pushedX;
					transform.position = position;

					float clampedX = Mathf.Clamp( transform.position.x, -60, 60 );
					position = transform.position;
					position.x = clampedX;
					transform.position = position;

				}else{
					skin.transform.LookAt(target.position);
					// Teleporting() starts the timer at 0.2, so the first jump comes about 0.05 s
					// later. Each jump resets the timer to 0, so jumps are at least 0.25 s apart,
					// and a sound plays by direction.
					if( teleportTime >= 0.25f){
						if( transform.position.x != Mathf.Clamp( target.position.x, -60, 60 ) ){
							if( transform.position.x > target.position.x ){
								teleSounds.SendMessage("PlayLeft");
							}else{
								teleSounds.SendMessage("PlayRight");
							}
							BroadcastMessage ("Tele");
							float teleportX = Mathf.Clamp( target.position.x, -60, 60 );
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
	/// Pauses movement and puts the runner back at z -75, x 0.
	/// </summary>
	public void OutGame () {
		Pause();

		Vector3 position = transform.position;
		position.z = -75;
		transform.position = position;
		position = transform.position;
		position.x = 0;
		transform.position = position;

	}

	public void Teleporting () {
		teleport = true;
		teleportTime = 0.2f;
	}

	public void StopTeleporting () {
		teleport = false;
	}

	public void OnTriggerStay(Collider other) {
		Stats stats = GetComponent<Stats>();
		if( other.tag == "riverleft" ){
			push = -1;
			if( riverTime <= 0 && !stats.flying )
				riverSound.SendMessage("PlayThisSound");
			// Staying in the trigger keeps refreshing riverTime, so the sound plays only when the
			// timer had already run out, not every frame.
			riverTime = 0.2f;
		}
		if( other.tag == "riverright" ){
			push = 1;
			if( riverTime <= 0 && !stats.flying )
				riverSound.SendMessage("PlayThisSound");
			riverTime = 0.2f;
		}
	}

	public void Slide () {
		spinningRate = 1350;
	}
}
