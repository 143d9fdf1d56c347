/*
 * Holds the runner's speed, item and timer state and advances it each frame. Other objects drive
 * it through messages. UpSpeed reports obstacles, lava and boosts by a coded multiplier, Fly,
 * Super, Teleport, Grow and SlidingStart start timed modes, and InGame, OutGame, Pause and Resume
 * gate the per-frame logic. Update counts those timers down and regrows speed toward 300 ×
 * speedPercent. It also applies gravity while flying, and once hitTime passes 5 it either spends
 * the halo or ends the run through the pause object. Every animation it plays belongs to the
 * single object tagged skin.
 */
using System;
using UnityEngine;

[Serializable]
public class Stats : MonoBehaviour
{
	/// <summary>
	/// Base multipliers come from the level object's skin value; for any value other than 0, 1 or 2
	/// the three fields keep whatever they already held.
	/// </summary>
	public virtual void Start ()
	{
		var lvl = (storeLevel)GameObject.FindGameObjectWithTag("level").GetComponent(typeof(storeLevel));
		if (lvl.skin == 0) {
			this.weightPercent = 1.1f;
			this.chargePercent = 1.1f;
			this.speedPercent = 1;
		} else if (lvl.skin == 1) {
			this.weightPercent = .5f;
			this.chargePercent = 1;
			this.speedPercent = 1.5f;
		} else if (lvl.skin == 2) {
			this.weightPercent = 2;
			this.chargePercent = .9f;
			this.speedPercent = .7f;
		}
	}

	public virtual void Update ()
	{
		// This countdown runs even while paused or out of game; when it ends, the sphere collider
		// shrinks back to radius 10 from the temporary 300 or 800 set by hits and mode endings.
		if (this.offPower) {
			this.offPowerTime = this.offPowerTime - Time.deltaTime;
			if (!(this.offPowerTime > 0)) {
				this.offPower = false;
				var sphere = (SphereCollider)GetComponent("SphereCollider");
				sphere.radius = 10;
			}
		}
		if (!this.paused && this.game) {
			if (this.hitTime > 0) {
				// Above 5, hitTime either spends an active halo, which clears it and knocks the
				// runner back to speed 150, or ends the run. Each hit adds 4 and decays 1 per
				// second, so a second hit 1 s later gives 4 − 1 + 4 = 7.
				if (this.hitTime > 5) {
					if (this.haloActive) {
						this.hitTime = 0;
						this.haloActive = false;
						BroadcastMessage("Unequip", 4);
						this.offPower = true;
						this.offPowerTime = .5f;
						var sphere = (SphereCollider)GetComponent("SphereCollider");
						sphere.radius = 300;
						var skin = GameObject.FindGameObjectWithTag("skin");
						BroadcastMessage("HeavenOn");
						skin.animation.Play("DieGetup");
						skin.animation.PlayQueued("Run");
						this.speed = 150;
					} else {
						this.hitTime = 5;
						GameObject.FindGameObjectWithTag("pause").SendMessage("OutOfGame");
					}
				}
				// Outside lava hitTime decays; inside, it instead grows 8 per second, so about
				// 0.63 s of continuous lava from 0 passes 5.
				if (!(this.inlava > 0)) {
					this.hitTime = this.hitTime - Time.deltaTime;
				}
			}
			GameObject runSkin = GameObject.FindGameObjectWithTag("skin");
			if (!runSkin.animation["Hit"].enabled) {
				// Regrowth is exponential and pauses while Hit plays: at speed 150 and a 0.02 s
				// frame it rises by 4.5, capped at 300 × speedPercent.
				this.speed = Mathf.Min(this.speed + (this.speed * 1.5f * Time.deltaTime), 300 * this.speedPercent);
			}
			// Each UpSpeed(0) refreshes inlava to 0.2, so the runner counts as in lava until 0.2 s
			// after the last such message.
			if (this.inlava > 0) {
				this.inlava = this.inlava - Time.deltaTime;
				this.stillInLava = this.stillInLava + Time.deltaTime;
				this.hitTime = this.hitTime + (Time.deltaTime * 8);
				if (this.stillInLava > .2f) {
					this.stillInLava -= .2f;
					this.speed *= .4f;
				}
				this.speed = Mathf.Max(this.speed, .5f);
			} else {
				// Holding stillInLava at 0.2 outside lava makes the first lava frame cut speed to
				// 40% at once; the cut then repeats every 0.2 s, never going below 0.5.
				this.stillInLava = .2f;
			}
			this.boost = Mathf.Clamp(this.boost - Time.deltaTime, 0, 5);
			if (this.growTime > 0) {
				this.growTime = this.growTime - Time.deltaTime;
				if (!(this.growTime > 0)) {
					ResetStatsSize();
				}
			}
			if (this.sliding) {
				this.slidingTime = this.slidingTime - Time.deltaTime;
				if (!(this.slidingTime >= 0)) {
					this.sliding = false;
					var slideSkin = GameObject.FindGameObjectWithTag("skin");
					slideSkin.animation.Play("GetUp");
					slideSkin.animation.PlayQueued("Run");
				}
			}
			if (this.flying) {
				var height = Mathf.Clamp(transform.position.y + this.verticalVelocity * Time.deltaTime, 0, 75);
				var pos = transform.position;
				pos.y = height;
				transform.position = pos;
				if (!(transform.position.y > 0)) {
					audio.PlayOneShot(this.land);
					var landPos = transform.position;
					landPos.y = 0;
					transform.position = landPos;
					this.flying = false;
					if (this.wings) {
						BroadcastMessage("WingsIn");
					}
					GameObject landSkin = GameObject.FindGameObjectWithTag("skin");
					landSkin.animation.Play("GetUp");
					landSkin.animation.PlayQueued("Run");
				}
				// Rising from Fly's 150 against 160 per second reaches the apex after about 0.94
				// s; falling is halved to 80 per second with wings.
				if (!(this.verticalVelocity <= 0)) {
					this.verticalVelocity += -160 * Time.deltaTime;
				} else {
					// In super mode the runner hovers at the apex; the early return also skips the
					// shield recharge below for that frame.
					if (this.superMan) {
						this.verticalVelocity = 0;
						return;
					}
					if (this.wings) {
						this.verticalVelocity += -80 * Time.deltaTime;
					} else {
						this.verticalVelocity += -160 * Time.deltaTime;
					}
				}
			}
			// shieldTime is set to 15 when the shield absorbs a hit, so armour restores it after
			// 15 s of unpaused play.
			if (!this.shield && this.armour) {
				this.shieldTime -= Time.deltaTime;
				if (!(this.shieldTime > 0)) {
					this.shield = true;
					BroadcastMessage("Equip", 2);
				}
			}
		}
	}

	public virtual void Fly ()
	{
		this.flying = true;
		this.sliding = false;
		if (this.wings) {
			BroadcastMessage("WingsOut");
		}
		this.verticalVelocity = 150;
		GameObject skin = GameObject.FindGameObjectWithTag("skin");
		skin.animation.Play("Charge");
	}

	public virtual void UpBoost (float inc)
	{
		this.boost += inc * this.speedPercent;
	}

	public virtual void UpScore (float inc)
	{
		this.score += inc;
		GameObject.FindGameObjectWithTag("pause").SendMessage("ThisGems", this.score);
	}

	public virtual void UpSliding (float inc)
	{
		if (!this.shoes) {
			this.slidingTime += inc;
		}
	}

	public virtual void SpeedUp ()
	{
		this.speedPercent += .02f;
	}

	public virtual void UpSpeed (float inc)
	{
		// inc is a coded multiplier: 1 does nothing, 0 means lava, 0.25 is an obstacle hit, and
		// other values scale speed. Teleport and super mode take precedence over every code but 1,
		// and the message ends that mode instead.
		if (inc == 1) {
			return;
		}
		if (this.teleporting) {
			Camera.mainCamera.transform.SendMessage("Shake");
			var flick = (flickMove)GetComponent(typeof(flickMove));
			if (!(flick.teleportTime > .05f)) {
				GameObject.FindGameObjectWithTag("achieve").SendMessage("TeleportIntoObject");
			}
			this.teleporting = false;
			transform.parent.BroadcastMessage("StopTeleporting");
			this.offPower = true;
			this.offPowerTime = .2f;
			var sphere = (SphereCollider)GetComponent("SphereCollider");
			sphere.radius = 300;
			BroadcastMessage("Regular");
		} else if (this.superMan) {
			Camera.mainCamera.transform.SendMessage("Shake");
			this.superMan = false;
			transform.parent.BroadcastMessage("StopSuperMan");
			this.offPower = true;
			this.offPowerTime = .2f;
			var sphere = (SphereCollider)GetComponent("SphereCollider");
			sphere.radius = 800;
		} else if (inc == 0) {
			this.inlava = .2f;
		} else {
			Camera.mainCamera.transform.SendMessage("Shake");
			if (inc == .25f && !this.teleporting && !this.superMan) {
				// A raised shield absorbs the hit and starts its recharge; otherwise the hit
				// counts unless Charge is playing, adding 4 to hitTime and dropping speed to 150.
				if (this.shield) {
					BroadcastMessage("Unequip", 2);
					this.shieldTime = 15;
					this.shield = false;
				} else {
					var skin = GameObject.FindGameObjectWithTag("skin");
					if (!skin.animation["Charge"].enabled) {
						skin.animation.Play("Hit");
						skin.animation.PlayQueued("Run");
						this.hitTime += 4;
						this.speed = 150;
						this.offPower = true;
						this.offPowerTime = .2f;
					}
				}
			} else {
				if (!(inc <= 1)) {
					// Boosts scale their excess by speedPercent and never slow the runner: inc 1.2
					// with speedPercent 1.5 multiplies speed by 1.3.
					this.speed = Mathf.Max(this.speed * (((inc - 1) * this.speedPercent) + 1), this.speed);
				} else {
					// Heavy skins soften slowdowns, and the factor is capped at 0.95: inc 0.8
					// gives 0.7 with weightPercent 0.5, and min(1.0, 0.95) = 0.95 with
					// weightPercent 2.
					this.speed *= Mathf.Min(inc + ((this.weightPercent - 1) / 5), .95f);
				}
			}
		}
	}

	public virtual void UpSpeedConstant (float inc)
	{
		this.speed = Mathf.Max(this.speed + inc * this.speedPercent, 0);
	}

	public virtual void UpGemCount (int inc)
	{
		this.gemCount += inc;
		this.gemAmount++;
		this.gemTimer = 0;
		GameObject.FindGameObjectWithTag("level").SendMessage("AddGems", inc);
	}

	public virtual void SlidingStart ()
	{
		if (!this.shoes) {
			SendMessage("Slide");
			this.speed += 50;
			this.slidingTime = 1.5f;
			this.sliding = true;
			GameObject skin = GameObject.FindGameObjectWithTag("skin");
			if (!skin.animation["Charge"].enabled) {
				skin.animation.Play("Slide");
			}
		}
	}

	public virtual void Grow ()
	{
		// This only starts once growTime has run out. It must stay paired with ResetStatsSize,
		// since one doubles the multipliers and the other halves them.
		if (this.growTime <= 0) {
			this.growTime = 5;
			var scale = transform.localScale;
			scale.x = 3;
			transform.localScale = scale;
			scale = transform.localScale;
			scale.y = 3;
			transform.localScale = scale;
			scale = transform.localScale;
			scale.z = 3;
			transform.localScale = scale;
			// SpeedUp during growth adds to the doubled value, so 1 → 2 → 2.02 is halved to 1.01
			// when size resets.
			this.speedPercent *= 2;
			this.chargePercent *= 2;
			this.weightPercent *= 2;
		}
	}

	public virtual void Super ()
	{
		this.superMan = true;
		// Together with Fly, superMan makes Update hold the runner at the apex until UpSpeed ends
		// super mode.
		Fly();
		transform.parent.BroadcastMessage("SuperMan");
		transform.parent.BroadcastMessage("ShowerStart");
	}

	public virtual void Teleport ()
	{
		teleporting = true;
		transform.parent.BroadcastMessage("Teleporting");
	}

	public virtual void ResetStatsSize ()
	{
		var scale = transform.localScale;
		scale.x = 1;
		transform.localScale = scale;
		scale = transform.localScale;
		scale.y = 1;
		transform.localScale = scale;
		scale = transform.localScale;
		scale.z = 1;
		transform.localScale = scale;
		this.speedPercent /= 2;
		this.chargePercent /= 2;
		this.weightPercent /= 2;
	}

	public virtual void Pause ()
	{
		this.paused = true;
	}

	public virtual void Resume ()
	{
		this.paused = false;
	}

	public virtual void InGame ()
	{
		this.hitTime = 0;
		this.speed = 250;
		this.slowSpeed = 68;
		// Resetting speedPercent to 1 drops both the skin multiplier from Start and any SpeedUp
		// gains. Each run grants one halo save and a ready shield only if those items are owned.
		this.speedPercent = 1;
		this.score = 0;
		this.game = true;
		if (this.halo) {
			this.haloActive = true;
		}
		if (this.armour) {
			this.shield = true;
		}
	}

	public virtual void OutGame ()
	{
		this.game = false;
		this.speed = 250;
		this.slowSpeed = 73;
		this.speedPercent = .66f;
		GameObject pause = GameObject.FindGameObjectWithTag("pause");
		var activatePause = (ActivatePause)pause.GetComponent(typeof(ActivatePause));
		// SendMessage runs AddGems synchronously, so whatever it does to totalgems is complete
		// before the total is read back into score.
		pause.SendMessage("AddGems", this.score);
		this.score = activatePause.totalgems;
	}

	public virtual void UpdateTotal ()
	{
		if (!this.game) {
			GameObject pause = GameObject.FindGameObjectWithTag("pause");
			var activatePause = (ActivatePause)pause.GetComponent(typeof(ActivatePause));
			this.score = activatePause.totalgems;
		}
	}

	public virtual void StartZone2 ()
	{
		this.slowSpeed = 70;
	}

	public virtual void StartZone3 ()
	{
		this.slowSpeed = 65;
	}

	public virtual void Wing ()
	{
		this.wings = true;
	}

	public virtual void Snorkel ()
	{
		this.snorkel = true;
	}

	public virtual void EquipAll (int[] items)
	{
		// Item codes match the Equip indices: 0 shoes, 1 snorkel, 2 armour, 3 wings, 4 halo. Other
		// codes are ignored, and no flag is ever cleared.
		foreach (var item in items) {
			if (item == 0) {
				this.shoes = true;
			} else if (item == 1) {
				this.snorkel = true;
			} else if (item == 2) {
				this.armour = true;
			} else if (item == 3) {
				this.wings = true;
			} else if (item == 4) {
				this.halo = true;
			}
		}
	}

	public virtual void Main ()
	{
	}

	public float boost = default(float);

	public float score = default(float);

	public bool sliding = default(bool);

	public float slidingTime = default(float);

	public float speed = default(float);

	public int gemCount = default(int);

	public int gemAmount = default(int);

	public double gemTimer = default(double);

	public float weightPercent = default(float);

	public float chargePercent = default(float);

	public float speedPercent = default(float);

	public float growTime = default(float);

	public bool paused = default(bool);

	public bool teleporting = default(bool);

	public bool superMan = default(bool);

	public int slowSpeed = default(int);

	public bool flying = default(bool);

	public float verticalVelocity = default(float);

	public bool shoes = default(bool);

	public bool snorkel = default(bool);

	public bool armour = default(bool);

	public bool wings = default(bool);

	public bool halo = default(bool);

	public bool haloActive = default(bool);

	public float shieldTime = default(float);

	public bool shield = default(bool);

	public float inlava = default(float);

	public float stillInLava = default(float);

	public bool offPower = default(bool);

	public float offPowerTime = default(float);

	public float hitTime = default(float);

	public bool game = default(bool);

	public AudioClip land = default(AudioClip);
}
