/*
 * An empty MonoBehaviour whose Start, Update and Main do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class NewBehaviourScript : MonoBehaviour
{
    public void Start()
    {
    }

    public void Update()
    {
    }

    public void Main()
    {
    }
}
