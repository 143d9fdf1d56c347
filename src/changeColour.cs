/*
 * Swaps this object's main texture: index 0 for Regular and HeavenOff, index 1 for HeavenOn, so
 * textures needs at least two entries.
 */
using System;
using UnityEngine;

[Serializable]
public class changeColour : MonoBehaviour
{
    public Texture[] textures;

    public changeColour()
    {
    }

    public virtual void Regular()
    {
        gameObject.renderer.material.mainTexture = textures[0];
    }

    public virtual void HeavenOn()
    {
        gameObject.renderer.material.mainTexture = textures[1];
    }

    public virtual void HeavenOff()
    {
        Regular();
    }

    public virtual void Main()
    {
    }
}
