/*
 * Drives one falling meteor and its tail, shadow and impact, which arrive through the three
 * setters. Strike places the meteor at a z measured from the chunk loader's distance and gives it
 * a starting height. Update lowers that height each frame while the meteor is unpaused and in
 * game, passing it to the tail and, while airborne, to the shadow. Below 200 the meteor plays its
 * sound once, and below 0 it shakes the camera, fires both impacts and reports the strike to the
 * achievements object. Start must run before Strike, because Strike reads the loader and the
 * player references that Start looks up.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ChunkMeteor : MonoBehaviour
{

    public ChunkPartLoader dist;

    public Transform tripZ;
    public StatsTest tripSpeed;

    public float metSpeed;
    public float postSpeed;
    public bool airborn;

    public float yCalc;

    public MeteorImpact impact;
    public MeteorTail tail;
    public MeteorShadow shadow;

    public float zPos;

    public bool sounded;

    public bool mute;

    // Use this for initialization

    public virtual void Start()
    {
        glob = (ActivatePauseTest)(GameObject.FindGameObjectWithTag("pause").GetComponent(typeof(ActivatePauseTest)));
        dyn = (DynamicAchievements)(GameObject.FindGameObjectWithTag("dynAch").GetComponent(typeof(DynamicAchievements)));
        dist = (ChunkPartLoader)(GameObject.FindGameObjectWithTag("chunk").GetComponent(typeof(ChunkPartLoader)));
        
        GameObject trip = GameObject.FindGameObjectWithTag("Player");
        tripZ = trip.transform;
        tripSpeed = (StatsTest)(trip.GetComponent(typeof(StatsTest)));
    }
	
    public bool paused;
    public bool game;

    public DynamicAchievements dyn;
    public ActivatePauseTest glob;

    public virtual void Update()
    {
        
        if (!paused)
        {
            if (game)
            {
                // After landing, the height keeps falling at postSpeed, and only the tail goes on
                // receiving it.
                yCalc -= (!airborn ? postSpeed : metSpeed) * Time.deltaTime;
                tail.SetHeight(yCalc);
                if (airborn)
                {
                    shadow.SetHeight(yCalc);

                    // Strike clears sounded, so the fall sound plays at most once per strike.
                    if (!sounded)
                    {
                        if (yCalc < 200)
                        {
                            if (!glob.mute)
                            {
                                audio.Play();
                            }
                            sounded = true;
                        }
                    }

                    // Clearing airborn ends this branch, so the impact, shake and achievement call
                    // happen once per strike.
                    if (yCalc < 0)
                    {
                        Camera.mainCamera.transform.SendMessage("SmallShake");
                        airborn = false;
                        impact.Impact();
                        shadow.Impact();
                        dyn.RoidStrike();
                    }
                }
            }
        }
        
    }

    /// <summary>
    /// vals[2] is a z offset from the chunk distance. A copy, rewritten to the absolute z, goes to
    /// the tail, shadow and impact, so the loader's layout keeps its offset for the next strike.
    /// </summary>
    public virtual void Strike(List<int> vals)
    {
        vals = new List<int>(vals);
        sounded = false;
        zPos = vals[2] + dist.dist;
        airborn = true;
        // At metSpeed the meteor reaches height 0 after the time the Player needs to cover this
        // distance at its speed times a random 1 to 1.1. For example, zPos 1200, Player z 200,
        // speed 50 and factor 1 give length 1000 and time 20, and metSpeed 30 then gives a
        // starting yCalc of 600.
        float length = Mathf.Abs(zPos - tripZ.position.z);
        float time = length / (tripSpeed.speed * Random.Range(1f,1.1f));
        yCalc = time * metSpeed;
        // The cast to int truncates any fraction of the absolute z.
        vals[2] = (int)zPos;
        tail.SetLoc(vals);
        shadow.SetLoc(vals);
        impact.SetLoc(vals);
    }

    public virtual void SetTail(MeteorTail newTail)
    {
        tail = newTail;
    }
    public virtual void SetShadow(MeteorShadow newShadow)
    {
        shadow = newShadow;
    }
    public virtual void SetImpact(MeteorImpact newImpact)
    {
        impact = newImpact;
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
    public virtual void OutGame()
    {
        game = false;
    }

    public virtual void SetZone(int zone)
    {
        impact.SetZone(zone);
    }
}
