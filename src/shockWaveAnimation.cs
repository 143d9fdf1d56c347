/*
 * A four-frame texture animation for a strike. SetLoc shows frame 0, moves the object into place
 * and hides the renderer. Go shows it again and steps through frames 1 to 3 at 0.05-second
 * intervals, then stops on the last frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ShockWaveAnimation : MonoBehaviour
{
    public Texture[] images;
    public bool go;
    public float time;

    public ShockWaveAnimation()
    {
    }

    public virtual void Update()
    {
        if (go)
        {
            time += Time.deltaTime;
            // All three checks run each frame, so a long frame jumps straight to the latest frame.
            // The images array needs at least four textures.
            if (time > 0.05f) renderer.material.mainTexture = images[1];
            if (time > 0.1f) renderer.material.mainTexture = images[2];
            if (time > 0.15f)
            {
                renderer.material.mainTexture = images[3];
                go = false;
            }
        }
    }

    public virtual void Go()
    {
        renderer.enabled = true;
        go = true;
        time = 0;
    }

    public virtual void SetLoc(List<int> vals)
    {
        renderer.material.mainTexture = images[0];
        var position = transform.position;
        position.x = vals[0];
        transform.position = position;
        position = transform.position;
        position.y = 0;
        transform.position = position;
        position = transform.position;
        position.z = vals[2];
        transform.position = position;
        ((Renderer) GetComponentInChildren(typeof(Renderer))).renderer.enabled = false;
    }

    public virtual void Main()
    {
    }
}
