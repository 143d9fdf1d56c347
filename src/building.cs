/*
 * Emits one particle at a throttled rate when given a level equal to its own chargeLevel, and
 * turns the particles' start rotation with its parent.
 */
using System;
using UnityEngine;

[Serializable]
public class building : MonoBehaviour
{
    public int chargeLevel;
    public float chargecount;
    public float particleReleaseRate;
    public bool paused;

    public building()
    {
    }

    public virtual void Update()
    {
        // Uses the y component of the parent's rotation quaternion (between -1 and 1), times 6,
        // modulo 360.
        gameObject.particleSystem.startRotation = transform.parent.rotation.y * 6 % 360f;
    }

    public virtual void BuildingParticle(int level)
    {
        if (!paused && chargeLevel == level)
        {
            // Time.deltaTime is added per call, so this acts as a timer only if called once per
            // frame.
            chargecount += Time.deltaTime;
            if (!(chargecount <= particleReleaseRate))
            {
                gameObject.particleSystem.Emit(1);
                chargecount = 0;
            }
        }
    }

    public virtual void Pause()
    {
        paused = true;
        gameObject.particleSystem.Pause();
    }

    public virtual void Resume()
    {
        paused = false;
        gameObject.particleSystem.Play();
    }

    public virtual void Main()
    {
    }
}
