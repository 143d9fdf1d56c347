/*
 * Empty component: its Start, Update and Main have no effect.
 */
using System;
using UnityEngine;

[Serializable]
public class Step : MonoBehaviour
{
    public Step()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
