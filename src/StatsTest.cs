/*
 * Holds the player's run state (speed, score, hit and lava timers, power-up and equipment flags)
 * and advances it in Update each frame while a game is running and not paused. Other objects drive
 * it through its public methods. UpSpeed handles collisions according to the exact value of inc.
 * SlidingStart, Fly, Super, Teleport and Grow start timed states that Update counts down, while
 * InGame and OutGame set up and tear down a run. hitTime works as a damage meter: hits and lava
 * raise it, it decays outside lava, and once it goes above 5 the run ends unless an active halo
 * revives the player. Most animation work looks up the object tagged "skin", and notifications go
 * out by SendMessage and BroadcastMessage.
 */
using System;
using UnityEngine;

[Serializable]
public class StatsTest : MonoBehaviour
{
    /// <summary>
    /// Decays by one per second in Update and is clamped to 0..5 there.
    /// </summary>
    public float boost;
    public float score;
    public bool sliding;
    public float slidingTime;
    public float speed;
    public int gemCount;
    public int gemAmount;
    public double gemTimer;
    public float weightPercent;
    public float chargePercent;
    /// <summary>
    /// Multiplier on the speed cap (300 * speedPercent), on boosts and on UpSpeed multipliers. Grow
    /// doubles it and ResetStatsSize halves it.
    /// </summary>
    public float speedPercent;
    public float growTime;
    public bool paused;
    public bool noRamps;
    public bool teleporting;
    public bool superMan;
    /// <summary>
    /// Set per zone by InGame (68), OutGame (73), StartZone2 (70) and StartZone3 (65).
    /// </summary>
    public int slowSpeed;
    public bool flying;
    public float verticalVelocity;
    public bool shoes;
    public bool snorkel;
    public bool armour;
    public bool wings;
    public bool halo;
    public bool haloActive;
    public float shieldTime;
    public bool shield;
    /// <summary>
    /// Remaining seconds of lava contact. UpSpeed(0) sets it to 0.2, so contact has to keep being
    /// reported for the lava effects to continue.
    /// </summary>
    public float inlava;
    /// <summary>
    /// Accumulates time in lava; each time it passes 0.2 it drops by 0.2 and speed is cut.
    /// </summary>
    public float stillInLava;
    public bool offPower;
    public float offPowerTime;
    /// <summary>
    /// Damage meter: a value above 5 is fatal. Hits add 4 or 6, lava adds 8 per second, and outside
    /// lava it falls by 1 per second.
    /// </summary>
    public float hitTime;
    public bool game;
    /// <summary>
    /// Cleared by any UpSpeed call that gets past the early returns. OutGame reports it and then
    /// re-arms it to true.
    /// </summary>
    public bool noTouch;
    public AudioClip land;
    public bool mute;
    public DynamicAchievements dynAch;
    public float slideTime;
    public quit mainCam;
    public flickMoveTest movement;
    /// <summary>
    /// World z at which the cave was entered; Update leaves the cave 2000 units further on.
    /// </summary>
    public int caveStart;
    public bool cave;
    public bool revive;
    public float reviveTime;
    public Animation lava;
    public CaveAmbient ambient;
    public AudioSource magSound;
    /// <summary>
    /// Number of Magnetize calls not yet matched by Unmagnetize; the magnet sound is silenced when
    /// it returns to 0.
    /// </summary>
    public int magCount;    
    public AudioSource shieldBreakSound;
    public AudioSource shieldReviveSound;
    public AudioSource reviveSound;
    public AudioSource doomSound;
    public bool parts;

    public StatsTest()
    {
    }

    public virtual void Start()
    {
        // Cached for revive and cave calls. The 1.1 starting weight and charge multipliers are the
        // values Grow and ResetStatsSize later double and halve.
        movement = (flickMoveTest)GetComponent(typeof(flickMoveTest));
        weightPercent = 1.1f;
        chargePercent = 1.1f;
        speedPercent = 1f;
    }

    public virtual void Update()
    {
        // Temporary collider enlargement: hits, teleport, super and revive grow the sphere radius,
        // and when the timer runs out it goes back to 10.
        if (offPower)
        {
            offPowerTime -= Time.deltaTime;
            if (!(offPowerTime > 0))
            {
                offPower = false;
                SphereCollider sphereCollider = GetComponent("SphereCollider") as SphereCollider;
                sphereCollider.radius = 10f;
            }
        }

        if (!paused && game)
        {
            // While reviving, speed is held at 150 until the skin reaches the Run clip, which is
            // queued after Death and Revive. Then the revive ends and the magnet loop and count
            // are cleared.
            if (revive)
            {
                GameObject reviveSkin = GameObject.FindGameObjectWithTag("skin");
                speed = 150;
                if (reviveSkin.animation.IsPlaying("Run"))
                {
                    revive = false;
                    movement.revive = false;
                    speed = 150;
                    magSound.loop = false;
                    magCount = 0;
                }
            }
            else
            {
                if (!(hitTime <= 0))
                {
                    // Fatal threshold. For example, a 0.2 hit adds 4; half a second later decay
                    // has left 3.5, and a second such hit makes 7.5, which is above 5.
                    if (!(hitTime <= 5))
                    {
                        // An active halo is used up in place of dying. It clears lava and the
                        // meter, broadcasts the halo unequip, opens a 300 radius for 0.5 s, and
                        // plays Death, Revive, Run. The return skips the rest of this frame.
                        if (haloActive)
                        {
                            inlava = 0;
                            stillInLava = 0;
                            reviveSound.Play();
                            revive = true;
                            reviveTime = 5f;
                            hitTime = 0;
                            haloActive = false;
                            BroadcastMessage("Unequip", 4);
                            offPower = true;
                            offPowerTime = 0.5f;
                            SphereCollider sphereCollider = (SphereCollider)GetComponent(typeof(SphereCollider));
                            sphereCollider.radius = 300f;
                            BroadcastMessage("HeavenOn");
                            GameObject dyingSkin = GameObject.FindGameObjectWithTag("skin");
                            dyingSkin.animation.Stop();
                            dyingSkin.animation.Play("Death");
                            dyingSkin.animation.PlayQueued("Revive");
                            dyingSkin.animation.PlayQueued("Run");
                            return;
                        }

                        // Pinning the meter at exactly 5 stops this branch from firing again next
                        // frame, since the test is strictly greater than 5.
                        hitTime = 5f;
                        dynAch.TrippyDie();
                        GameObject.FindGameObjectWithTag("achieve").SendMessage("TrippyDied");
                        GameObject.FindGameObjectWithTag("pause").SendMessage("OutOfGame");
                    }

                    // The meter only decays outside lava. In lava it rises 8 per second, so from 0
                    // it passes 5 after about 0.63 s.
                    if (!(inlava > 0))
                        hitTime -= Time.deltaTime;
                }

                if (cave)
                {
                    // Leaves the cave once z - 2000 >= caveStart. For example, with caveStart 1000
                    // the exit happens at z 3000.
                    if (!(caveStart > transform.position.z - 2000))
                        ExitCave();
                }

                GameObject skin = GameObject.FindGameObjectWithTag("skin");
                // Speed grows by 150% of itself per second, capped at 300 * speedPercent, and does
                // not grow while Hurt or Revive is playing. For example, 250 with a frame time of
                // 0.02 becomes 257.5.
                if (!skin.animation["Hurt"].enabled && !skin.animation["Revive"].enabled)
                    speed = Mathf.Min(speed + speed * 1.5f * Time.deltaTime, 300 * speedPercent);

                // Because stillInLava rests at 0.2 outside lava, the first frame in lava pushes it
                // past 0.2, so speed drops to 40% at once and again every 0.2 s after that. Speed
                // never falls below 0.5. SurviveLava fires on the frame contact runs out.
                if (!(inlava <= 0))
                {
                    inlava -= Time.deltaTime;
                    stillInLava += Time.deltaTime;
                    hitTime += Time.deltaTime * 8;
                    if (!(stillInLava <= 0.2f))
                    {
                        stillInLava -= 0.2f;
                        speed *= 0.4f;
                    }

                    speed = Mathf.Max(speed, 0.5f);
                    if (!(inlava > 0))
                        dynAch.SurviveLava();
                }
                else
                {
                    stillInLava = 0.2f;
                }

                boost = Mathf.Clamp(boost - Time.deltaTime, 0, 5);
                // ResetStatsSize runs only on the frame the timer crosses zero, which keeps it
                // paired with one Grow.
                if (!(growTime <= 0))
                {
                    growTime -= Time.deltaTime;
                    if (!(growTime > 0))
                        ResetStatsSize();
                }

                if (sliding)
                {
                    slidingTime -= Time.deltaTime;
                    dynAch.SlideDelta(Time.deltaTime);
                    // When the slide ends the skin plays GetUp then Run, unless it is reviving.
                    // That case returns early and skips the shield and flight steps for this
                    // frame.
                    if (!(slidingTime >= 0))
                    {
                        dynAch.StopSliding();
                        sliding = false;
                        GameObject slideSkin = GameObject.FindGameObjectWithTag("skin");
                        if (slideSkin.animation["Revive"].enabled)
                            return;
                        slideSkin.animation.Play("GetUp");
                        slideSkin.animation.PlayQueued("Run");
                    }
                }

                // With armour, a broken shield recharges after shieldTime (15 s from a break)
                // counts down, and the shield is re-equipped.
                if (!shield && armour)
                {
                    shieldTime -= Time.deltaTime;
                    if (!(shieldTime > 0))
                    {
                        shield = true;
                        if (!mute)
                            shieldReviveSound.Play();
                        BroadcastMessage("Equip", 2);
                    }
                }

                // Everything below is flight physics, so the method ends here when not flying.
                if (!flying)
                    return;
                dynAch.FlyDelta(Time.deltaTime);
                GameObject flySkin = GameObject.FindGameObjectWithTag("skin");
                if (flySkin.animation["Revive"].enabled) return;
                if (!flySkin.animation["Fly"].enabled)
                    flySkin.animation.Play("Fly");
                // Height is integrated from verticalVelocity and clamped to 0..75. Hitting 0
                // counts as landing.
                float height = Mathf.Clamp(transform.position.y + verticalVelocity * Time.deltaTime, 0, 75);
                Vector3 position = transform.position;
                position.y = height;
                transform.position = position;
                if (!(transform.position.y > 0))
                {
                    if (!mute)
                        GetComponent<AudioSource>().PlayOneShot(land);
                    Vector3 groundPosition = transform.position;
                    groundPosition.y = 0f;
                    transform.position = groundPosition;
                    flying = false;
                    if (wings)
                        BroadcastMessage("WingsIn");
                    GameObject landSkin = GameObject.FindGameObjectWithTag("skin");
                    landSkin.animation.Play("GetUp");
                    landSkin.animation.PlayQueued("Run");
                }

                // Gravity is -160 per second squared while rising. For example, Fly's 150 start
                // tops out near 150² / 320 ≈ 70, inside the 75 cap. Once falling, superMan holds
                // altitude by zeroing velocity, and wings halve gravity to -80.
                if (!(verticalVelocity <= 0))
                {
                    verticalVelocity += -160 * Time.deltaTime;
                }
                else if (superMan)
                {
                    dynAch.SuperDelta(Time.deltaTime);
                    verticalVelocity = 0;
                }
                else if (wings)
                {
                    verticalVelocity += -80 * Time.deltaTime;
                }
                else
                {
                    verticalVelocity += -160 * Time.deltaTime;
                }
            }
        }
    }

    /// <summary>
    /// Ignored during revive. Flying again mid-flight is logged, and the vertical velocity restarts
    /// at 150. Clearing noRamps marks the run as having jumped for the OutGame wings achievement.
    /// </summary>
    public virtual void Fly()
    {
        if (revive)
            return;
        if (flying)
            dynAch.FlyWhileFly();
        noRamps = false;
        flying = true;
        sliding = false;
        if (wings)
            BroadcastMessage("WingsOut");
        verticalVelocity = 150;
        GameObject skin = GameObject.FindGameObjectWithTag("skin");
        skin.animation.Play("Fly");
    }

    /// <summary>
    /// Update clamps the result to 5.
    /// </summary>
    public virtual void UpBoost(float inc)
    {
        boost += inc * speedPercent;
    }

    /// <summary>
    /// Reference-count pair with Magnetize. The loop only starts if a snorkel is equipped when the
    /// first magnet starts, and it is silenced when the count returns to 0.
    /// </summary>
    public virtual void Unmagnetize()
    {
        magCount--;
        if (magCount == 0)
        {
            magSound.loop = false;
            magSound.volume = 0f;
        }
    }

    public virtual void Magnetize()
    {
        if (magCount == 0 && snorkel)
        {
            magSound.loop = true;
            magSound.volume = 1f;
        }

        magCount++;
    }

    /// <summary>
    /// An inc of exactly 1 also counts as one magnetised gem arriving, which is why it calls
    /// Unmagnetize. The running score is sent to the pause object.
    /// </summary>
    public virtual void UpScore(float inc)
    {
        if (inc == 1)
            Unmagnetize();
        score += inc;
        dynAch.GemScore((int)inc);
        GameObject.FindGameObjectWithTag("pause").SendMessage("ThisGems", score);
    }

    public virtual void UpSliding(float inc)
    {
        slidingTime += inc;
    }

    public virtual void SpeedUp()
    {
        // Adds 0.5% to the speed cap and boost scaling.
        speedPercent += 0.005f;
    }

    public virtual void SpeedBoost()
    {
        speedPercent += 0.1f;
        mainCam.SpeedBoost();
    }

    public virtual void EnterCave()
    {
        movement.EnterCave();
        ambient.EnterCave();
        // Stored as an int; Update compares it against the current z to decide when to exit.
        caveStart = (int)transform.position.z;
        cave = true;
    }

    public virtual void ExitCave()
    {
        movement.ExitCave();
        cave = false;
        ambient.ExitCave();
    }

    /// <summary>
    /// Dispatches on exact float values of inc: 1 is ignored, 0 means lava contact, 0.2, 0.25 and
    /// 0.15 are hits of different severity, and values above 1 multiply speed. Callers must pass
    /// the same float literals for these equality tests to match. Teleport and superMan take
    /// precedence and absorb any call that gets past the early returns.
    /// </summary>
    public virtual void UpSpeed(float inc)
    {
        if (revive)
            return;
        if (inc == 1f)
            return;
        noTouch = false;
        if (inc == 0.2f)
            dynAch.HitLog();
        // Any impact ends a slide. If hitTime is below 1, the skin plays GetUp then Run; otherwise
        // only the yaw is reset to 0.
        if (sliding)
        {
            slidingTime = 0;
            dynAch.SlideDelta(Time.deltaTime);
            dynAch.StopSliding();
            sliding = false;
            if (!(hitTime + 4 >= 5))
            {
                GameObject skin = GameObject.FindGameObjectWithTag("skin");
                skin.animation.Play("GetUp");
                skin.animation.PlayQueued("Run");
            }
            else
            {
                Vector3 eulerAngles = transform.eulerAngles;
                eulerAngles.y = 0;
                transform.eulerAngles = eulerAngles;
            }
        }

        // Impact while teleporting ends the teleport. It opens a 300 radius for 0.2 s and restores
        // the regular look. An impact within 0.05 s of teleportTime earns an achievement.
        if (teleporting)
        {
            Camera.mainCamera.transform.SendMessage("Shake");
            flickMoveTest mover = (flickMoveTest)GetComponent(typeof(flickMoveTest));
            if (!(mover.teleportTime > 0.05f))
                GameObject.FindGameObjectWithTag("achieve").SendMessage("TeleportIntoObject");
            teleporting = false;
            transform.parent.BroadcastMessage("StopTeleporting");
            offPower = true;
            offPowerTime = 0.2f;
            SphereCollider sphereCollider = GetComponent("SphereCollider") as SphereCollider;
            sphereCollider.radius = 300f;
            BroadcastMessage("Regular");
        }
        else if (superMan)
        {
            Camera.mainCamera.transform.SendMessage("Shake");
            superMan = false;
            transform.parent.BroadcastMessage("StopSuperMan");
            offPower = true;
            offPowerTime = 0.2f;
            SphereCollider sphereCollider = GetComponent("SphereCollider") as SphereCollider;
            sphereCollider.radius = 800f;
        }
        else if (inc == 0)
        {
            inlava = 0.2f;
        }
        else
        {
            Camera.mainCamera.transform.SendMessage("Shake");
            // A 0.2 hit with a shield breaks the shield and starts a 15 s recharge. Without a
            // shield, the lava animation and doom sound play, and if not flying the player is hurt
            // and hitTime rises by 4.
            if (inc == 0.2f)
            {
                if (shield)
                {
                    dynAch.ShieldHit();
                    if (!mute)
                        shieldBreakSound.Play();
                    BroadcastMessage("Unequip", 2);
                    shieldTime = 15f;
                    shield = false;
                }
                else
                {
                    lava.PlayQueued("idle");
                    doomSound.Play();
                    GameObject hurtSkin = GameObject.FindGameObjectWithTag("skin");
                    if (!hurtSkin.animation["Fly"].enabled)
                    {
                        hurtSkin.animation.Stop();
                        hurtSkin.animation.Play("Hurt");
                        hurtSkin.animation.PlayQueued("Run");
                        hitTime += 4f;
                        offPower = true;
                        offPowerTime = 0.2f;
                    }
                }
            }
            else if (inc == 0.25f)
            {
                if (shield)
                {
                    BroadcastMessage("Unequip", 2);
                    if (!mute)
                        shieldBreakSound.Play();
                    shieldTime = 15f;
                    shield = false;
                }
                else
                {
                    GameObject hurtSkin = GameObject.FindGameObjectWithTag("skin");
                    hurtSkin.animation.Stop();
                    hurtSkin.animation.Play("Hurt");
                    hurtSkin.animation.PlayQueued("Run");
                    hitTime += 6f;
                    offPower = true;
                    offPowerTime = 0.2f;
                }
            }
            else if (inc == 0.15f)
            {
                GameObject hurtSkin = GameObject.FindGameObjectWithTag("skin");
                hurtSkin.animation.Stop();
                hurtSkin.animation.Play("Hurt");
                hurtSkin.animation.PlayQueued("Run");
                hitTime += 6f;
                offPower = true;
                offPowerTime = 0.2f;
            }
            else if (!(inc <= 1f))
            {
                speed = Mathf.Max(speed * ((inc - 1f) * speedPercent + 1f), speed);
            }
            else
            {
                print(inc);
            }
        }
    }

    public virtual void UpSpeedConstant(float inc)
    {
        // The result is floored at 0 and is not capped here.
        speed = Mathf.Max(speed + inc * speedPercent, 0f);
    }

    public virtual void UpGemCount(int inc)
    {
        gemCount += inc;
        // Counts pickups whatever the size of inc, and restarts the gem timer.
        gemAmount++;
        gemTimer = 0;
        GameObject.FindGameObjectWithTag("level").SendMessage("AddGems", inc);
    }

    public virtual void SlidingStart()
    {
        if (revive)
            return;
        // HitMud receives the sliding state from before this call, so it can tell a new slide from
        // a repeated one. Each call adds 50 speed and restarts a 1.5 s slide.
        SendMessage("Slide");
        dynAch.HitMud(sliding);
        speed += 50;
        slidingTime = 1.5f;
        sliding = true;
        GameObject skin = GameObject.FindGameObjectWithTag("skin");
        if (!skin.animation["Fly"].enabled && !skin.animation["Revive"].enabled)
            skin.animation.Play("Slide");
    }

    public virtual void Grow()
    {
        // Growth only starts once the timer has run out, so calling it again while grown does
        // nothing.
        if (growTime <= 0)
        {
            growTime = 5f;
            Vector3 localScale = transform.localScale;
            localScale.x = 3;
            transform.localScale = localScale;
            localScale = transform.localScale;
            localScale.y = 3;
            transform.localScale = localScale;
            localScale = transform.localScale;
            localScale.z = 3;
            transform.localScale = localScale;
            // Doubling pairs with the halving in ResetStatsSize, so one Grow followed by one reset
            // restores the values.
            speedPercent *= 2;
            chargePercent *= 2;
            weightPercent *= 2;
        }
    }

    public virtual void Super()
    {
        // superMan is set before Fly so that Update holds altitude once the launch velocity
        // reaches zero.
        superMan = true;
        dynAch.GetSuper();
        Fly();
        transform.parent.BroadcastMessage("SuperMan");
        transform.parent.BroadcastMessage("ShowerStart");
    }

    public virtual void Teleport()
    {
        teleporting = true;
        transform.parent.BroadcastMessage("Teleporting");
    }

    /// <summary>
    /// Halves the multipliers unconditionally, so it must run only once per Grow.
    /// </summary>
    public virtual void ResetStatsSize()
    {
        Vector3 localScale = transform.localScale;
        localScale.x = 1;
        transform.localScale = localScale;
        localScale = transform.localScale;
        localScale.y = 1;
        transform.localScale = localScale;
        localScale = transform.localScale;
        localScale.z = 1;
        transform.localScale = localScale;
        speedPercent /= 2;
        chargePercent /= 2;
        weightPercent /= 2;
    }

    public virtual void Pause()
    {
        paused = true;
    }

    public virtual void Resume()
    {
        paused = false;
    }

    public virtual void InGame()
    {
        mainCam = (quit)Camera.mainCamera.GetComponent(typeof(quit));
        // EquipAll only sets flags to true, so everything is cleared first and then rebuilt from
        // saved slots.
        UnequipAll();
        EquipAll();
        cave = false;
        ExitCave();
        ambient.ExitCave();
        speed = 250f;
        slowSpeed = 68;
        // A run that ended grown starts at normal size.
        if (growTime > 0)
            ResetStatsSize();
        growTime = 0;
        speedPercent = 1f;
        score = 0;
        game = true;
        // A halo gives one revive per run, and armour starts the run shielded.
        if (halo)
            haloActive = true;
        if (armour)
            shield = true;
    }

    public virtual void OutGame()
    {
        // Places the cave start far behind so the cave-exit check does not misfire.
        caveStart = -600000;
        stillInLava = 0;
        ambient.ExitCave();
        inlava = 0;
        cave = false;
        ExitCave();
        game = false;
        speed = 250;
        slowSpeed = 73;
        speedPercent = 0.66f;
        superMan = false;
        teleporting = false;
        transform.parent.BroadcastMessage("StopTeleporting");
        GameObject pauseObject = GameObject.FindGameObjectWithTag("pause");
        ActivatePauseTest activatePauseTest = (ActivatePauseTest)pauseObject.GetComponent(typeof(ActivatePauseTest));
        // Hands the run's score to the pause object, then replaces score with the running total
        // for display outside a run.
        pauseObject.SendMessage("AddGems", score);
        score = activatePauseTest.totalgems;
        if (noRamps && wings)
            GameObject.FindGameObjectWithTag("achieve").SendMessage("WingsNoJumps");
        if (noTouch)
            GameObject.FindGameObjectWithTag("achieve").SendMessage("NoTouch");
        // Re-arms both achievement conditions for the next run.
        noRamps = true;
        noTouch = true;
    }

    public virtual void UpdateTotal()
    {
        // Outside a run, score mirrors the pause object's total.
        if (!game)
        {
            GameObject pauseObject = GameObject.FindGameObjectWithTag("pause");
            ActivatePauseTest activatePauseTest = (ActivatePauseTest)pauseObject.GetComponent(typeof(ActivatePauseTest));
            score = activatePauseTest.totalgems;
        }
    }

    public virtual void StartZone2()
    {
        slowSpeed = 70;
    }

    public virtual void StartZone3()
    {
        slowSpeed = 65;
    }

    public virtual void Wing()
    {
        wings = true;
    }

    public virtual void Snorkel()
    {
        snorkel = true;
    }

    public virtual void EquipAll()
    {
        // Two saved slots that default to 5, which matches no item and so leaves the slot empty.
        // Values 0 to 4 map to shoes, snorkel, armour, wings and halo.
        int[] slots = new int[2]
        {
            PlayerPrefs.GetInt("equipsEvo0", 5),
            PlayerPrefs.GetInt("equipsEvo1", 5)
        };
        foreach (int item in slots)
            if (item == 0)
                shoes = true;
            else if (item == 1)
                snorkel = true;
            else if (item == 2)
                armour = true;
            else if (item == 3)
                wings = true;
            else if (item == 4) halo = true;
        if (wings && halo)
            GameObject.FindGameObjectWithTag("achieve").SendMessage("EquipWingsAndHalo");
    }

    public virtual void UnequipAll()
    {
        shoes = false;
        snorkel = false;
        armour = false;
        wings = false;
        halo = false;
    }

    public virtual void Mute()
    {
        mute = true;
    }

    public virtual void UnMute()
    {
        mute = false;
    }

    public virtual void Main()
    {
    }
}
