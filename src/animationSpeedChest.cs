/*
 * Every frame, runs the clip named Open at double speed and every other clip on this object at
 * half speed.
 */
using System;
using System.Collections;

[Serializable]
public class animationSpeedChest : UnityEngine.MonoBehaviour
{
    public animationSpeedChest()
    {
    }

    public virtual void Update()
    {
        foreach (UnityEngine.AnimationState animationState in (IEnumerable)animation)
            if (animationState.name.Equals("Open"))
                animationState.speed = 2f;
            else
                animationState.speed = 0.5f;
    }

    public virtual void Main()
    {
    }
}
