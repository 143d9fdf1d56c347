/*
 * Shows the GUI texture on Enable unless noGlobal is set. Disable always hides it.
 */
using System;
using UnityEngine;

[Serializable]
public class evoSwitch : MonoBehaviour
{
    public bool noGlobal;

    public evoSwitch()
    {
    }

    public virtual void Enable()
    {
        if (!noGlobal) guiTexture.enabled = true;
    }

    public virtual void Disable()
    {
        guiTexture.enabled = false;
    }

    public virtual void Main()
    {
    }
}
