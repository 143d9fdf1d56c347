/*
 * Keeps every animation state on this object at the speed field, reapplying it each unpaused
 * frame. Pause freezes the states at 0 and Resume restores speed.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class animationSpeed : MonoBehaviour
{
    public float speed;
    public bool paused;

    public animationSpeed()
    {
    }

    public virtual void Start()
    {
        foreach (AnimationState animationState in (IEnumerable)animation)
            animationState.speed = speed;
    }

    public virtual void Update()
    {
        if (!paused)
            foreach (AnimationState animationState in (IEnumerable)animation)
                animationState.speed = speed;
    }

    public virtual void Pause()
    {
        paused = true;
        // A speed of 0 freezes clips where they are, so Resume carries on from the same point.
        foreach (AnimationState animationState in (IEnumerable)animation)
            animationState.speed = 0f;
    }

    public virtual void Resume()
    {
        paused = false;
        foreach (AnimationState animationState in (IEnumerable)animation)
            animationState.speed = speed;
    }

    public virtual void Main()
    {
    }
}
