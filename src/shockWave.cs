/*
 * An expanding shockwave. SetLoc places it at a strike's x and z on the ground. Go resets it to
 * unit scale and, unless fake, enables its collider. Update then widens it over a quarter of a
 * second, and Stop ends the effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ShockWave : MonoBehaviour
{
    public float time;
    public bool impacted;
    public float baseScale;
    public bool fake;

    public ShockWave()
    {
    }

    public virtual void Update()
    {
        if (impacted)
        {
            // Time advances 4 units per second, so reaching 1 takes 0.25 seconds.
            time += Time.deltaTime * 4f;
            // The x and z scale grow to 10 × baseScale, while y is capped at 0.5 so the ring stays
            // flat. For example, baseScale 2 at time 0.5 gives x and z of 10 and y of 0.5.
            var scale = time * 10f * baseScale;
            var localScale = transform.localScale;
            localScale.x = scale;
            transform.localScale = localScale;
            localScale = transform.localScale;
            localScale.y = Mathf.Min(scale, 0.5f);
            transform.localScale = localScale;
            localScale = transform.localScale;
            localScale.z = scale;
            transform.localScale = localScale;
            if (time >= 1) Stop();
        }
    }

    public virtual void Go()
    {
        impacted = true;
        time = 0;
        var localScale = transform.localScale;
        localScale.x = 1;
        transform.localScale = localScale;
        localScale = transform.localScale;
        localScale.y = 1;
        transform.localScale = localScale;
        localScale = transform.localScale;
        localScale.z = 1;
        transform.localScale = localScale;
        // A fake shockwave never enables its collider, so it is only visual.
        if (!fake) collider.enabled = true;
    }

    public virtual void Stop()
    {
        impacted = false;
        time = 0;
        if (!fake) collider.enabled = false;
    }

    /// <summary>
    /// Only vals[0] and vals[2] are used. The height is always set to 0.
    /// </summary>
    public virtual void SetLoc(List<int> vals)
    {
        var position = transform.position;
        position.x = vals[0];
        transform.position = position;
        position = transform.position;
        position.y = 0;
        transform.position = position;
        position = transform.position;
        position.z = vals[2];
        transform.position = position;
    }

    public virtual void Main()
    {
    }
}
