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
            // The ring expands over a quarter second; time reaches 1 after 0.25 s.
            time += Time.deltaTime * 4f;
            // Scale reaches 10 times baseScale. Height is capped at 0.5 so the ring stays flat.
            var num = time * 10f * baseScale;
            var num2 = num;
            var localScale = transform.localScale;
            var num3 = num2;
            localScale.x = num3;
            transform.localScale = localScale;
            var num4 = Mathf.Min(num, 0.5f);
            var localScale2 = transform.localScale;
            var num5 = num4;
            localScale2.y = num5;
            transform.localScale = localScale2;
            var num6 = num;
            var localScale3 = transform.localScale;
            var num7 = num6;
            localScale3.z = num7;
            transform.localScale = localScale3;
            // Stopping at time 1 also turns off the damaging collider.
            if (time >= 1) Stop();
        }
    }

    public virtual void Go()
    {
        impacted = true;
        time = 0;
        var num = 1;
        var localScale = transform.localScale;
        var num2 = num;
        localScale.x = num2;
        transform.localScale = localScale;
        var num3 = 1;
        var localScale2 = transform.localScale;
        var num4 = num3;
        localScale2.y = num4;
        transform.localScale = localScale2;
        var num5 = 1;
        var localScale3 = transform.localScale;
        var num6 = num5;
        localScale3.z = num6;
        transform.localScale = localScale3;
        // A fake shockwave is only visual and never enables a collider.
        if (!fake) collider.enabled = true;
    }

    public virtual void Stop()
    {
        impacted = false;
        time = 0;
        if (!fake) collider.enabled = false;
    }

    /// <summary>
    /// The shockwave sits on the ground at the strike's x and z.
    /// </summary>
    public virtual void SetLoc(List<int> vals)
    {
        var num = vals[0];
        var position = transform.position;
        var num2 = num;
        position.x = num2;
        transform.position = position;
        var num3 = 0;
        var position2 = transform.position;
        var num4 = num3;
        position2.y = num4;
        transform.position = position2;
        var vals2 = vals[2];
        var position3 = transform.position;
        var num5 = vals2;
        position3.z = num5;
        transform.position = position3;
    }

    public virtual void Main()
    {
    }
}
