/*
 * Holds a scale that Start sets to 1 unless scaled is already true; the other message handlers
 * accept calls and do nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Object = UnityEngine.Object;

[System.Serializable]
public class RoidShadow : MonoBehaviour
{

    public float scale;
    public bool scaled;

    public virtual void Start()
    {
        if (!scaled)
            scale = 1;
    }

    public virtual void SetLoc(List<int> vals)
    {
    }

    public virtual void SetHeight(float val)
    {
    }
       public virtual void Impact()
    {
    }

}
