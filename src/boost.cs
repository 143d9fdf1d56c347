/*
 * Each frame, moves z down one unit per second while it is positive, then caps it at 1. From z = 5
 * it snaps to 1 and reaches about 0 after one second.
 */
using UnityEngine;

[System.Serializable]
public class boost : MonoBehaviour
{	
	
	
	
	public virtual void Update () 
    {
	
        if (transform.position.z > 0)
        {
            float newZ = transform.position.z - Time.deltaTime;
            Vector3 pos = transform.position;
            pos.z = newZ;
            transform.position = pos;
        }

        float maxZ = Mathf.Min(transform.position.z, 1);

        Vector3 maxPos = transform.position;
        maxPos.z = maxZ;
        transform.position = maxPos;
	}

	public virtual void Main ()
	{
	}

}
