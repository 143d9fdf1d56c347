/*
 * Each frame, sets this object's y scale to the negative of its parent's world y position. For
 * example, a parent at y 300 gives a scale of -300.
 */
using System;
using UnityEngine;

[Serializable]
public class meteorBeam : MonoBehaviour
{
    public meteorBeam()
    {
    }

    public virtual void Update()
    {
        var height = -transform.parent.position.y;
        var localScale = transform.localScale;
        localScale.y = height;
        transform.localScale = localScale;
    }

    public virtual void Main()
    {
    }
}
