/*
 * Sets only this object's z. MoveZ puts it at the given integer, while Revive and OutGame both
 * send it to -600000, leaving x and y unchanged.
 */
using UnityEngine;

[System.Serializable]
public class adjustPos : MonoBehaviour
{
    public bool setMove;

    public virtual void MoveZ(int amount)
    {
        Vector3 pos = transform.position;
        pos.z = amount;
        transform.position = pos;
    }
    public virtual void Revive()
    {
        int farZ = -600000;
        Vector3 pos = transform.position;
        pos.z = farZ;
        transform.position = pos;
    }

    public virtual void OutGame()
    {
        float outZ = -600000;
        Vector3 pos = transform.position;
        pos.z = outZ;
        transform.position = pos;
    }
}
