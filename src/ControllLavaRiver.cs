/*
 * Scrolls the shared material's main texture offset on two axes, each as a sawtooth from -1 to 1.
 * Pause, Resume, Enable and Revive switch the motion off and on. Left and Right set the horizontal
 * direction.
 */
using System;
using UnityEngine;

[Serializable]
public class ControllLavaRiver : MonoBehaviour
{
    public double index;
    public double index2;
    public double speed;
    public double speedDown;
    public bool paused;
    public bool river;
    public float left;

    public ControllLavaRiver()
    {
        left = -1;
    }

    public virtual void Update()
    {
        if (!paused)
        {
            // The % and * apply left to right, so the offset climbs from 0 to 2 over 2/speedDown
            // seconds and is then shifted to -1..1. With speedDown 0.5 at t = 3, this is 3 % 4 =
            // 3, times 0.5 = 1.5, minus 1 = 0.5.
            index2 = (Time.time % (2 / speedDown) * speedDown) - 1;
            // The horizontal offset uses the same sawtooth, multiplied by left (-1 or 1) to choose
            // the scroll direction.
            index = (Time.time % (2 / speed) * speed - 1) * left;
            // Because sharedMaterial is changed, every renderer using this material scrolls
            // together.
            renderer.sharedMaterial.SetTextureOffset("_MainTex", new Vector2((float) index, (float) index2));
        }
    }

    public virtual void Pause()
    {
        paused = true;
    }

    public virtual void Resume()
    {
        paused = false;
    }

    public virtual void Enable()
    {
        Resume();
    }

    public virtual void Revive()
    {
        Enable();
    }

    public virtual void Left()
    {
        left = -1f;
    }

    public virtual void Right()
    {
        left = 1f;
    }

    public virtual void Main()
    {
    }
}
