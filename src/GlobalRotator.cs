/*
 * Spins every registered gem transform around its own y axis each frame at 100 degrees per second,
 * so the gems do not each need their own rotation script.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GlobalRotator : MonoBehaviour
{
    public List<Transform> gems;
    public float rot;
    public int index;

    public GlobalRotator()
    {
        gems = new List<Transform>();
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // The rotation is scaled by deltaTime, so the spin rate does not depend on frame rate.
        rot = Time.deltaTime * 100f;
        for (index = 0; index < gems.Count; index++) gems[index].Rotate(0, rot, 0);
    }

    /// <summary>
    /// The list is not checked for duplicates. A transform added twice turns twice per frame.
    /// </summary>
    public virtual void Add(Transform gem)
    {
        gems.Add(gem);
    }

    public virtual void Main()
    {
    }
}
