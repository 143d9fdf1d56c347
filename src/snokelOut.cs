/*
 * Shows this renderer when slot 1 is equipped and hides it when slot 1 is unequipped; other slots
 * are ignored.
 */
using UnityEngine;

[System.Serializable]
public class snokelOut : MonoBehaviour
{

    public virtual void Equip(int slot)
    {
        if (slot == 1)
        {
            renderer.enabled = true;
        }
    }
    public virtual void Unequip(int slot)
    {
        if (slot == 1)
        {
            renderer.enabled = false;
        }
    }
}
