/*
 * Swaps the material's main texture between two textures on every frame, so how fast it alternates
 * depends on the frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class switchText : MonoBehaviour
{
    public Texture text1;
    public Texture text2;
    public bool @bool;

    public switchText()
    {
    }

    public virtual void Update()
    {
        if (@bool)
        {
            @bool = false;
            renderer.material.mainTexture = text1;
        }
        else
        {
            @bool = true;
            renderer.material.mainTexture = text2;
        }
    }

    public virtual void Main()
    {
    }
}
