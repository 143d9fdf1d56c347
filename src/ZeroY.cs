/*
 * Pins the object's world height to 0.28 every frame while keeping its x and z.
 */
using System;
using UnityEngine;

[Serializable]
public class ZeroY : MonoBehaviour
{
    public ZeroY()
    {
    }

    public virtual void Update()
    {
        float height = 0.28f;
        Vector3 position = transform.position;
        position.y = height;
        transform.position = position;
    }

    public virtual void Main()
    {
    }
}
