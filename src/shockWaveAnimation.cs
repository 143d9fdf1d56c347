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
            // Frames advance every 0.05 s through images 1 to 3, then hold on the last one. images
            // needs at least four entries.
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

    /// <summary>
    /// Resets to the first frame and hides the renderer until Go, so nothing shows before impact.
    /// </summary>
    public virtual void SetLoc(List<int> vals)
    {
        renderer.material.mainTexture = images[0];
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
        ((Renderer) GetComponentInChildren(typeof(Renderer))).renderer.enabled = false;
    }

    public virtual void Main()
    {
    }
}
