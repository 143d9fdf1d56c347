/*
 * Emits a single particle whenever accumulated time passes chargeRate, but only for calls whose
 * level equals its chargeLevel, and turns the particle start rotation with its parent.
 */
using System;
using UnityEngine;

[Serializable]
public class charge : MonoBehaviour
{
    public int chargeLevel;
    public float chargecount;
    public float chargeRate;
    public bool paused;

    public charge()
    {
    }

    public virtual void Update()
    {
        gameObject.particleSystem.startRotation = transform.parent.rotation.y * 6 % 360f;
    }

    public virtual void ChargeParticle(int level)
    {
        if (!paused && chargeLevel == level)
        {
            // Time.deltaTime is added per call. For example, a chargeRate of 0.1 at 60 frames per
            // second emits on about every seventh call.
            chargecount += Time.deltaTime;
            if (!(chargecount <= chargeRate))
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
