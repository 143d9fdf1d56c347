/*
 * Shows this renderer on WingsIn or when slot 3 is equipped. Hides it on WingsOut or when slot 3
 * is unequipped; other slots are ignored.
 */
using UnityEngine;

[System.Serializable]
public class wingsin : MonoBehaviour
{

    public virtual void WingsIn()
    {
        renderer.enabled = true;
    }

    public virtual void WingsOut()
    {
        renderer.enabled = false;
    }

    public virtual void Equip(int slot)
    {
        if (slot == 3)
        {
            renderer.enabled = true;
        }
    }
    public virtual void Unequip(int slot)
    {
        if (slot == 3)
        {
            renderer.enabled = false;
        }
    }
}
