/*
 * Hides or shows the guiTexture on the same object through Disappear and Appear.
 */
using System;
using UnityEngine;

[Serializable]
public class CapDisapear : MonoBehaviour
{
    public virtual void Disappear()
    {
        this.guiTexture.enabled = false;
    }

    public virtual void Appear()
    {
        this.guiTexture.enabled = true;
    }

    public virtual void Main()
    {
    }
}
