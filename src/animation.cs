/*
 * Sets the skin's animation speed from the Stats component on its parent. Each unpaused frame,
 * every clip runs at the parent's speed divided by legspeed, with Charge and DieGetup forcing
 * fixed rates. When not headbutting, sliding or charging, a forward raycast triggers Headbutt then
 * Run on any hit not tagged melon or grass.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class animation : MonoBehaviour
{
    public Transform player;
    public int legspeed;
    public bool paused;
    public bool stega;

    public animation()
    {
    }

    public virtual void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    public virtual void Update()
    {
        if (!paused)
        {
            Stats stats = (Stats)transform.parent.GetComponent(typeof(Stats));
            double divisor = legspeed;
            if (stats.sliding)
                divisor = legspeed;
            foreach (AnimationState animationState in (IEnumerable)animation)
            {
                // Overrides apply to every state while the named clip is enabled. For example,
                // speed 250 with legspeed 50 gives 5×.
                animationState.speed = (float)(stats.speed / divisor);
                if (animation["Charge"].enabled)
                    animationState.speed = 2f;
                if (animation["DieGetup"].enabled)
                    animationState.speed = 1f;
            }

            if (!animation["Headbutt"].enabled && !animation["Slide"].enabled && !animation["Charge"].enabled)
            {
                RaycastHit hitInfo = default(RaycastHit);
                // The ray length is half of legspeed; for example, legspeed 20 gives a 10-unit
                // ray.
                if (Physics.Raycast(transform.position, Vector3.forward, out hitInfo, (float)(0.5f * divisor))
                    && hitInfo.transform.tag != "melon" && hitInfo.transform.tag != "grass")
                {
                    animation.Play("Headbutt");
                    animation.PlayQueued("Run");
                }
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
