using System;
using UnityEngine;

[Serializable]
public class meteorBeam : MonoBehaviour
{
    public meteorBeam()
    {
    }

    /// <summary>
    /// The beam stretches down to the ground, its height being the negated y of its parent.
    /// </summary>
    public virtual void Update()
    {
        var num = -transform.parent.position.y;
        var localScale = transform.localScale;
        var num2 = num;
        localScale.y = num2;
        transform.localScale = localScale;
    }

    public virtual void Main()
    {
    }
}
