/*
 * Turns this object every frame so that its forward axis points at the main camera's position,
 * keeping it facing the viewer.
 */
using System;
using UnityEngine;

[Serializable]
public class Billboard : MonoBehaviour
{
    public Billboard()
    {
    }

    public virtual void Update()
    {
        transform.LookAt(Camera.mainCamera.transform.position);
    }

    public virtual void Main()
    {
    }
}
