/*
 * Matches this object's clip speeds to the speed of the StatsTest on the object tagged Player,
 * divided by legspeed. Pause stops playback, Resume plays the default clip, and Die destroys the
 * object.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class animationTest : MonoBehaviour
{
    public Transform player;
    public int legspeed;
    public bool paused;
    public bool stega;
    public StatsTest stats;

    public animationTest()
    {
    }

    public virtual void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        stats = (StatsTest)player.GetComponent(typeof(StatsTest));
    }

    public virtual void Update()
    {
        if (!paused)
        {
            double divisor = legspeed;
            if (stats.sliding)
                divisor = legspeed;
            foreach (AnimationState animationState in (IEnumerable)animation)
            {
                // For example, speed 300 with legspeed 100 gives 3. The checks run in order, so
                // Hurt at 0.7 wins over Fly at 2 and Revive at 1 when several are enabled.
                animationState.speed = (float)(stats.speed / divisor);
                if (animation["Fly"].enabled)
                    animationState.speed = 2f;
                if (animation["Revive"].enabled)
                    animationState.speed = 1f;
                if (animation["Hurt"].enabled)
                    animationState.speed = 0.7f;
            }
        }
    }

    public virtual void Pause()
    {
        paused = true;
        animation.Stop();
    }

    public virtual void Resume()
    {
        paused = false;
        animation.Play();
    }

    public virtual void Die()
    {
        UnityEngine.Object.Destroy(gameObject);
    }

    public virtual void Main()
    {
    }
}
