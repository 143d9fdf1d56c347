/*
 * Keeps a cape flag and sends a message to this object and its children when it changes. SuperMan
 * sets the flag and broadcasts Revive. StopSuperMan clears it and broadcasts CollisionDetected.
 */
using System;
using UnityEngine;

[Serializable]
public class Cape : MonoBehaviour
{
    public bool cape;
    public Transform trippy;

    public Cape()
    {
    }

    public virtual void SuperMan()
    {
        cape = true;
        // BroadcastMessage reaches every component on this GameObject and its children, so any
        // child script with a Revive method is reset.
        BroadcastMessage("Revive");
    }

    public virtual void StopSuperMan()
    {
        cape = false;
        BroadcastMessage("CollisionDetected");
    }

    public virtual void Main()
    {
    }
}
