/*
 * Shows this object's renderer while teleporting and hides it again when Regular is called.
 */
using System;
using UnityEngine;

[Serializable]
public class TeleItems : MonoBehaviour
{
    public TeleItems()
    {
    }

    public virtual void Teleporting()
    {
        renderer.enabled = true;
    }

    public virtual void Regular()
    {
        renderer.enabled = false;
    }

    public virtual void Main()
    {
    }
}
