/*
 * Clones prefabs under this object at startup and forwards hit positions to those clones. Start
 * fills effects, amounts and charges, whose inspector sizes set how many clones exist, and it must
 * run before RelayPoints. RelayPoints reads a Vector4's w as a selector: negative values address
 * one charge clone, and other values pick an image for the first effect and amount pair not yet
 * hit.
 */
using System;
using UnityEngine;

[Serializable]
public class relay : MonoBehaviour
{
    public GameObject[] effects;
    public GameObject[] amounts;
    public GameObject[] charges;
    public GameObject[] charge;
    public GameObject effect;
    public GameObject amount;

    public virtual void Start()
    {
        int i = 0;
        GameObject spawned = null;
        for (i = 0; i < this.effects.Length; ++i)
        {
            // Each clone is placed at (0.5, 0.5, 0) and parented here, replacing whatever the
            // array slot held.
            spawned = (GameObject) Instantiate(this.effect, new Vector3(0.5f, 0.5f, 0.0f), Quaternion.identity);
            spawned.transform.parent = this.transform;
            this.effects[i] = spawned;
        }
        i = 0;
        for (int index = 0; index < this.amounts.Length; ++index)
        {
            spawned = (GameObject) Instantiate(this.amount, new Vector3(0.5f, 0.5f, 0.0f), Quaternion.identity);
            spawned.transform.parent = this.transform;
            this.amounts[index] = spawned;
        }
        i = 0;
        for (int index = 0; index < this.charge.Length; ++index)
        {
            // Index runs over charge but writes into charges, so charges needs at least as many
            // entries as charge.
            spawned = (GameObject) Instantiate(this.charge[index], new Vector3(0.5f, 0.5f, 0.0f), Quaternion.identity);
            spawned.transform.parent = this.transform;
            this.charges[index] = spawned;
        }
    }

    public virtual void RelayPoints(Vector4 pos)
    {
        Vector3 hitPoint = new Vector3();
        if (pos.w < 0.0)
        {
            hitPoint = new Vector3(pos.x, pos.y, pos.z);
            // w = -1 maps to charges[0] and w = -3 to charges[2]; x, y and z carry the hit point.
            this.charges[(int) (pos.w * -1.0 - 1.0)].SendMessage("CollisionDetected", (object) hitPoint);
        }
        else
        {
            for (int index = 0; index < this.effects.Length; ++index)
            {
                // A slot is free when its amount clone has a points component whose hit is false.
                // The loop stops at the first free slot, and the call does nothing if none is
                // free. Because the bound is effects.Length, amounts needs at least as many
                // entries as effects.
                if ((points) this.amounts[index].GetComponent(typeof (points)) != null && !this.amounts[index].GetComponent<points>().hit)
                {
                    hitPoint = new Vector3(pos.x, pos.y, pos.z);
                    this.amounts[index].SendMessage("ChangeImage", (object) (int) pos.w, SendMessageOptions.DontRequireReceiver);
                    this.effects[index].SendMessage("ChangeImage", (object) (int) pos.w, SendMessageOptions.DontRequireReceiver);
                    this.effects[index].SendMessage("CollisionDetected", (object) hitPoint, SendMessageOptions.DontRequireReceiver);
                    this.amounts[index].SendMessage("CollisionDetected", (object) hitPoint, SendMessageOptions.DontRequireReceiver);
                    break;
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
