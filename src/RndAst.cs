/*
 * Drives one meteor strike. Strike drops it from a height chosen so that it lands about when the
 * player reaches its z position. Update lowers that height, moves the tail and shadow, plays a
 * sound once, and on reaching the ground triggers the impact, shadow, shockwave, wave, camera
 * shake and achievement. The tail, shadow and impact are provided through setters. Pause and
 * Resume halt the fall, InGame allows it to run, and OutGame parks every effect far behind.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RndAst : MonoBehaviour
{
    public ChunkPartLoader dist;
    public Transform tripZ;
    public StatsTest tripSpeed;
    public float metSpeed;
    public bool airborn;
    public float yCalc;
    public MeteorImpact impact;
    public MeteorTail tail;
    public AstShadow shadow;
    public float zPos;
    public bool sounded;
    public bool mute;
    public bool paused;
    public bool game;
    public ShockWave shockwave;
    public ShockWaveAnimation wave;
    public DynamicAchievements dyn;
    public ActivatePauseTest glob;

    public RndAst()
    {
    }

    public virtual void Start()
    {
        // References are looked up by tag, so objects tagged pause, chunk, Player and dynAch must
        // exist when this component starts.
        glob = (ActivatePauseTest) GameObject.FindGameObjectWithTag("pause").GetComponent(typeof(ActivatePauseTest));
        dist = (ChunkPartLoader) GameObject.FindGameObjectWithTag("chunk").GetComponent(typeof(ChunkPartLoader));
        var player = GameObject.FindGameObjectWithTag("Player");
        tripZ = player.transform;
        tripSpeed = (StatsTest) player.GetComponent(typeof(StatsTest));
        dyn = (DynamicAchievements) GameObject.FindGameObjectWithTag("dynAch").GetComponent(typeof(DynamicAchievements));
    }

    public virtual void Update()
    {
        if (!paused && game)
        {
            yCalc -= metSpeed * Time.deltaTime;
            // The tail keeps following yCalc even after impact. With metSpeed raised to 10000, it
            // then drops quickly below the ground.
            tail.SetHeight(yCalc);
            if (airborn)
            {
                shadow.SetHeight(yCalc);
                // The sound plays once per strike, when the meteor falls below 2600, unless muting
                // is on.
                if (!sounded && yCalc < 2600 && !glob.mute)
                {
                    audio.Play();
                    sounded = true;
                }

                if (yCalc < 0)
                {
                    // Clearing airborn makes this block run only once per strike and lets the next
                    // Strike begin.
                    metSpeed = 10000;
                    Camera.mainCamera.transform.SendMessage("Shake");
                    airborn = false;
                    impact.Impact();
                    shadow.Impact();
                    shockwave.Go();
                    wave.Go();
                    dyn.AstStrike();
                }
            }
        }
    }

    public virtual void Strike(List<int> vals)
    {
        if (!airborn)
        {
            // A new strike needs the player to be at least 1000 past the previous strike's z.
            // OutGame moves zPos to -60000, so the first strike after it always passes this check.
            if (tripZ.position.z < zPos + 1000) return;
            sounded = false;
            metSpeed = 2000;
            zPos = vals[2];
            airborn = true;
            var distance = Mathf.Abs(zPos - tripZ.position.z);
            // The player's speed is divided by a random factor from 1 to 1.1, so the meteor lands
            // at or a little before the player arrives. For example, distance 3000 at speed 1000
            // gives a fall of 2.73 to 3 seconds.
            var fallTime = distance / (tripSpeed.speed * UnityEngine.Random.Range(1f, 1.1f));
            // The start height is fallTime times 2000, so Update's fall at metSpeed units per
            // second reaches 0 after exactly fallTime seconds.
            yCalc = fallTime * metSpeed;
            vals[2] = (int) zPos;
            // Every effect receives the same list of values, so all of them are placed at the
            // strike's x and z.
            tail.SetLoc(vals);
            shadow.SetLoc(vals);
            impact.SetLoc(vals);
            shockwave.SetLoc(vals);
            wave.SetLoc(vals);
        }
    }

    public virtual void SetTail(MeteorTail val)
    {
        tail = val;
    }

    public virtual void SetShadow(AstShadow val)
    {
        shadow = val;
    }

    public virtual void SetImpact(MeteorImpact val)
    {
        impact = val;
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
        game = true;
    }

    /// <summary>
    /// OutGame stops the shockwave and moves every effect and zPos to z -60000, taking them out of
    /// the play area.
    /// </summary>
    public virtual void OutGame()
    {
        game = false;
        shockwave.Stop();
        zPos = -60000;
        var position = tail.transform.position;
        position.z = zPos;
        tail.transform.position = position;
        position = shadow.transform.position;
        position.z = zPos;
        shadow.transform.position = position;
        position = impact.transform.position;
        position.z = zPos;
        impact.transform.position = position;
        position = wave.transform.position;
        position.z = zPos;
        wave.transform.position = position;
        position = shockwave.transform.position;
        position.z = zPos;
        shockwave.transform.position = position;
    }

    public virtual void SetZone(int zone)
    {
        impact.SetZone(zone);
    }

    public virtual void Main()
    {
    }
}
